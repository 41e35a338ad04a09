/*
 * Contract for shapes that paint themselves onto a System.Drawing surface.
 */
using System.Drawing;

namespace Omron.FQDotNet
{
    public interface IGraphic
    {
        /// <summary>
        /// The origin and the scale value r are passed to each implementer unchanged.
        /// </summary>
        void Draw(Graphics g, Brush b, int originX, int originY, double r);
    }
}
