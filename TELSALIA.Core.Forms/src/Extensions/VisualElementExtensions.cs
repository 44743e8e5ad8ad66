/*
 * Walks a Xamarin.Forms visual tree in both directions. GetAllChildren lazily yields descendants
 * through ContentView, Layout<View> and ContentPage containers. FindParent climbs the Parent chain
 * to the nearest ancestor of a requested type.
 */
using System.Collections.Generic;
using SELTARIX.Locale;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Extensions
{
    public static class VisualElementExtensions
    {
        /// <summary>
        /// Depth-first, pre-order: each child is yielded before its own descendants. For example, a
        /// Grid holding a Label and a StackLayout that holds a Button yields Label, StackLayout,
        /// Button. Other element types yield nothing. A null Content is yielded once as null and
        /// then adds nothing, because the null check stops the recursion.
        /// </summary>
        public static IEnumerable<View> GetAllChildren(this Element source)
        {
            if (source != null)
            {
                if (source is ContentView contentView)
                {
                    yield return contentView.Content;
                    foreach (var child in contentView.Content.GetAllChildren())
                        yield return child;
                }
                else if (source is Layout<View> viewLayout)
                {
                    foreach (var child in viewLayout.Children)
                    {
                        yield return child;
                        foreach (var subChild in child.GetAllChildren())
                            yield return subChild;
                    }
                }
                else if (source is ContentPage contentPage)
                {
                    yield return contentPage.Content;
                    foreach (var child in contentPage.Content.GetAllChildren())
                        yield return child;
                }
            }
        }

        /// <summary>
        /// Starts at source.Parent, so source itself never matches even if it is a T. Returns null
        /// when no ancestor has that type.
        /// </summary>
        public static T FindParent<T>(this Element source)
            where T : Element
        {
            for (var current = source.Parent; current != null; current = current.Parent)
            {
                if (current is T)
                    return (T)current;
            }
            return null;
        }
    }
}
