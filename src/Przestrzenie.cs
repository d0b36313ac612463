// Namespaces that the using lines of fKonfiguracjaSystemu's parts name and that hold none of the types they use.
namespace SelteNex.Adapters { }
namespace SelteNex.Enumy { }
namespace SelteNex.Fragmenty.Dialogi { }
namespace SelteNex.HKDSUsb { }
namespace SelteNex.Komunikacja { }
namespace SelteNex.Renderowanie { }
namespace SelteNex.SQL { }
