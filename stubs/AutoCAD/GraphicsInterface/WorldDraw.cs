// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.GraphicsInterface): the drawing context a jig draws its preview in.
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public class WorldDraw
    {
        internal WorldDraw()
        {
        }

        public WorldGeometry Geometry { get; } = new WorldGeometry();
    }

    /// <summary>The preview geometry. The host's drawing area is blank, so nothing is drawn.</summary>
    public class WorldGeometry
    {
        internal WorldGeometry()
        {
        }

        /// <summary>Returns false: drawing was not aborted.</summary>
        public bool Draw(Entity value)
        {
            return false;
        }
    }
}
