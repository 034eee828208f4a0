using System;

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>A cell view model shown by a table cell of the given kind (the kind is only named).</summary>
    public class CellMapping<TCellKind, TViewModel, TCell> : CellMapping<TViewModel, TCell>
    {
    }
}
