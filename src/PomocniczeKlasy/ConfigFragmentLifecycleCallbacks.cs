/*
 * Forwards fragment attach and detach events from a FragmentManager to ConfigAcivity, so the
 * activity can track which fragments are present. It receives events only once registered on that
 * manager.
 */
using AndroidX.Fragment.App;

namespace SelteNex.PomocniczeKlasy
{
    /// <summary>
    /// Przekazuje do ConfigAcivity dodanie i usunięcie każdego fragmentu (OnFragmentAdded/OnFragmentRemoved).
    /// </summary>
    public class ConfigFragmentLifecycleCallbacks : FragmentManager.FragmentLifecycleCallbacks
    {
        private readonly ConfigAcivity Aktywnosc;

        public ConfigFragmentLifecycleCallbacks(ConfigAcivity aktywnosc)
        {
            Aktywnosc = aktywnosc;
        }

        /// <summary>
        /// Attach counts as added and detach as removed.
        /// </summary>
        public override void OnFragmentAttached(FragmentManager fm, Fragment f, Context context) => Aktywnosc.OnFragmentAdded(f);

        public override void OnFragmentDetached(FragmentManager fm, Fragment f) => Aktywnosc.OnFragmentRemoved(f);
    }
}
