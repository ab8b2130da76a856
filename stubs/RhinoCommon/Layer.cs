// Stand-in for Rhino's SDK (RhinoCommon): layers and the layer table of a document.
using System.Collections;
using System.Drawing;

namespace Rhino.DocObjects
{
    public class Layer
    {
        public string Name { get; set; } = string.Empty;

        public Color Color { get; set; } = Color.Black;
    }
}

namespace Rhino.DocObjects.Tables
{
    public class LayerTable : IEnumerable<Layer>
    {
        private readonly List<Layer> _layers = new List<Layer>();

        public int Count => _layers.Count;

        // Layers here have no parents, so a full path is the layer's name.
        public int FindByFullPath(string layerPath, int notFoundReturnValue)
        {
            var index = _layers.FindIndex(l => string.Equals(l.Name, layerPath, StringComparison.OrdinalIgnoreCase));
            return index >= 0 ? index : notFoundReturnValue;
        }

        // Returns the new layer's index, or -1 for a blank or taken name.
        public int Add(Layer layer)
        {
            if (string.IsNullOrWhiteSpace(layer.Name) || FindByFullPath(layer.Name, -1) >= 0)
                return -1;

            _layers.Add(layer);
            return _layers.Count - 1;
        }

        public IEnumerator<Layer> GetEnumerator()
        {
            return _layers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
