namespace SelteNex.Fragmenty
{
    /// <summary>
    /// Lista wyboru rodzaju systemu; nazwa jest zapisywana w konfiguracji (domyślnie ZALTAREN).
    /// </summary>
    public enum EnumRodzajSystemu
    {
        ZALTAREN
    }
}
