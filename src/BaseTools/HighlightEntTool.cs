/*
 * Draws the user's eye to one entity. A line is zoomed to and flashed through colour indices
 * before its colour is restored, a block reference is zoomed to and pulsed by scaling about its
 * insertion point, and the entity is then highlighted and made the implied selection. Each visible
 * step runs in its own committed transaction followed by a screen update, so every intermediate
 * state is actually drawn.
 */
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;

namespace BaseTools
{
    public class HighlightEntTool
    {
        public static void HighlightEnt(ObjectId id)
        {
            Entity ent = null;
            Color oldcolor = null;
            // Opened only for reading; the entity object is kept past this transaction for its
            // type test and its Id.
            using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                // Captured before the colour loop so the line gets its own colour back afterwards,
                // a true colour as well as an indexed one.
                if (ent != null) oldcolor = ent.Color;
                tr.Commit();
            }
            // An Id that doesn't open as an entity ends here, with no zoom, highlight or
            // selection.
            if (ent == null)
                return;

            if (ent is Line)
            {
                ViewTool.ZoomObject(Application.DocumentManager.MdiActiveDocument.Editor, id);

                ViewTool.ZoomScaled(Application.DocumentManager.MdiActiveDocument.Editor, 0.1);
                Application.UpdateScreen();


                // Five passes set indices 5, 4, 3, 2, 1; each pass commits and then updates the
                // screen, so every colour shows for about the 50 ms sleep.
                for (int i = 5; i > 0; i--)
                {
                    using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())

                    {
                        Line l = tr.GetObject(ent.Id, OpenMode.ForWrite) as Line;
                        System.Threading.Thread.Sleep(50);
                        l.ColorIndex = i;
                        tr.Commit();
                    }
                    Application.UpdateScreen();
                }
                using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())

                {
                    Line l = tr.GetObject(ent.Id, OpenMode.ForWrite) as Line;
                    l.Color = oldcolor;
                    tr.Commit();
                }
                Application.UpdateScreen();
            }
            else if (ent is BlockReference)
            {
                BlockReference blr = ent as BlockReference;

                ViewTool.ZoomObject(Application.DocumentManager.MdiActiveDocument.Editor, id);

                ViewTool.ZoomScaled(Application.DocumentManager.MdiActiveDocument.Editor, 0.05);
                // Six passes, i = 5 down to 0: odd i scales by 4 and even i by 0.25, so the net
                // factor is 4³·0.25³ = 1 and the block ends at its starting size; an odd number of
                // passes would leave it scaled.
                for (int i = 5; i >= 0; i--)
                {
                    using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                    {
                        blr = tr.GetObject(id, OpenMode.ForWrite) as BlockReference;
                        if (i % 2 == 0)
                        {
                            EntTool.Scale(blr, blr.Position, 0.25);
                            System.Threading.Thread.Sleep(60);
                        }
                        else
                        {
                            EntTool.Scale(blr, blr.Position, 4);
                            System.Threading.Thread.Sleep(60);
                        }

                        tr.Commit();
                    }
                    Application.DocumentManager.MdiActiveDocument.Editor.UpdateScreen();
                }
            }
            // Reached for every entity type, after either animation or none.
            using (Transaction tr = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                ((Entity)tr.GetObject(id, OpenMode.ForRead)).Highlight();
                tr.Commit();
            }


            // Sets the pickfirst selection so a following command can act on this entity without
            // asking for it again.
            Application.DocumentManager.MdiActiveDocument.Editor.SetImpliedSelection(new ObjectId[] { id });
            Application.UpdateScreen();
        }
    }
}
