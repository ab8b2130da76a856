using Rhino;
using Rhino.DocObjects;
using System.Drawing;

namespace Cynorex.Core.Utilities
{
    public static class RhinoHelper
    {
        // get or create a layer by name
        public static int GetOrCreateLayer(RhinoDoc doc, string layerName, Color color)
        {
            var layerIndex = doc.Layers.FindByFullPath(layerName, -1);
            if (layerIndex >= 0) return layerIndex; // layer already exists

            // create new layer
            var layer = new Layer()
            {
                Name = layerName,
                Color = color
            };
            // Returns the new layer index, or a negative value if Rhino refuses the layer.
            return doc.Layers.Add(layer);
        }
    }
}
