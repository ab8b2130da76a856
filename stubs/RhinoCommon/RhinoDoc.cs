// Stand-in for Rhino's SDK (RhinoCommon): a document that holds only its layer table.
using Rhino.DocObjects.Tables;

namespace Rhino
{
    public class RhinoDoc
    {
        public LayerTable Layers { get; } = new LayerTable();

        // Rhino makes a document without a window; the template is not read here.
        public static RhinoDoc CreateHeadless(string? file3dmTemplatePath)
        {
            return new RhinoDoc();
        }
    }
}
