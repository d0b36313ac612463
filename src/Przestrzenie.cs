// Namespaces that the using lines of the settings fragments name and that hold none of the types they use.
namespace SelteNex.Adapters { }
namespace SelteNex.Baza { }
namespace SelteNex.Enumy { }
namespace SelteNex.Fragmenty.Dialogi { }
namespace SelteNex.HKDSUsb { }
namespace SelteNex.Komunikacja { }
namespace SelteNex.Renderowanie { }
namespace SelteNex.SQL { }
