// Stand-in for DevExpress.Persistent.Base's ColorSet and ColorHighlightingTarget: the colours a list editor gives
// a row or a cell, one per target.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Persistent.Base {
    /// <summary>What a colour is applied to; these names are the Target names a formatting rule may use.</summary>
    public enum ColorHighlightingTarget { BackColor, ForeColor }
    public class ColorSet {
        readonly Dictionary<ColorHighlightingTarget, Color> colors = new Dictionary<ColorHighlightingTarget, Color>();
        /// <summary>The target's colour; Color.Empty when none is set.</summary>
        public Color this[ColorHighlightingTarget target] {
            get {
                Color color;
                return colors.TryGetValue(target, out color) ? color : Color.Empty;
            }
        }
        public bool IsEmpty { get { return colors.Count == 0; } }
        /// <summary>Sets the colour of the target named; an empty colour sets none.</summary>
        public void SetTargetColor(Color color, string targetName) {
            if(!color.IsEmpty) colors[(ColorHighlightingTarget)Enum.Parse(typeof(ColorHighlightingTarget), targetName)] = color;
        }
        /// <summary>Takes the other set's colours for the targets this one has none for.</summary>
        public void AppendOnlyMissingTargets(ColorSet other) {
            foreach(KeyValuePair<ColorHighlightingTarget, Color> pair in other.colors)
                if(!colors.ContainsKey(pair.Key)) colors.Add(pair.Key, pair.Value);
        }
    }
}
