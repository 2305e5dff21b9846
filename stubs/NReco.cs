// Stands in for NReco.PdfGenerator: the program names the namespaces NReco and NReco.PdfGenerator in `using`
// directives only and calls nothing from them. A namespace of a referenced assembly exists only through a type
// in it, hence the one empty internal type below.
namespace NReco.PdfGenerator
{
    internal static class NamespaceMarker
    {
    }
}
