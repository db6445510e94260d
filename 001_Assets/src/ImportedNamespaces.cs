// Namespaces that game files import with `using` but take no type from. Each holds one placeholder type only,
// so that the namespace exists.

namespace dordavio_serializer.binary_defs
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace ClientDataStructures
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace ClientDataStructures.UI
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace ClientDataStructures.StaticDataConfig
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace ClientDataStructures.PossibleTask
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace ClientServices
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace Controls
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace Core.Shop.Data
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace CyvaLor
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace ClansNews
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace Prepare
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace ProfilePart
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace AssemblyCSharp
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace Assets.Scripts.UI.Tutorial
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}

namespace Assets.Scripts.UI.Battle
{
	// placeholder: the namespace is only imported
	internal static class NamespacePlaceholder { }
}
