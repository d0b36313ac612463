/*
 * Bundles a Linijka, a Rachunek and an operator id; the parameterless constructor fills them with
 * new instances and 0.
 */
namespace SelteNex.Klasy
{
	public class KlasaDoWysylaniaWiadomosciDlaKelnera
	{
		public int OPRID { get; set; }
		public Linijka L { get; set; }
		public Rachunek R { get; set; }
		public KlasaDoWysylaniaWiadomosciDlaKelnera()
		{
			L = new Linijka();
			R = new Rachunek();
			OPRID = 0;
		}
		public KlasaDoWysylaniaWiadomosciDlaKelnera(Linijka l, Rachunek r, int oprid)
		{
			L = l;
			R = r;
			OPRID = oprid;
		}
	}
}
