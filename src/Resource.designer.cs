#pragma warning disable 1591

namespace SelteNex {
	
	[
		global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Tools.Generation.ResourceDesignerGenerator", "1.0.0.0"),
		global::System.Runtime.CompilerServices.CompilerGenerated()
	]
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant {
	}
}
