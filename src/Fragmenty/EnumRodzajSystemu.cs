namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Lista wyboru rodzaju systemu; wybrana nazwa jest zapisywana w konfiguracji.
    /// </summary>
    public enum EnumRodzajSystemu
    {
        Domyslny
    }
}
