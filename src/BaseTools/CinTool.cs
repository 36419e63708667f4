/*
 * Wraps the AutoCAD editor's prompts and a folder dialog so each returns a plain value. On cancel
 * or any status other than OK, each method falls back to a neutral value: an empty string, 0, the
 * origin point, or null for the two rectangle methods. A caller therefore cannot tell a cancel
 * from a real zero or origin input. The corner methods first ask for a base point through Point,
 * then show a rubber-band rectangle anchored at it.
 */
using System;
using System.Text;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System.Windows;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace BaseTools
{
    public class CinTool
    {
        /// <summary>
        /// 选项选择输入
        /// </summary>
        /// <param name="message">输入提示信息</param>
        /// <param name="keywords">输入选择范围</param>
        /// <returns>得到的关键字</returns>
        public static string keywords(string message, string[] keywords)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptKeywordOptions pko = new PromptKeywordOptions(message);
            for (int i = 0; i < keywords.Length; i++)
            {
                pko.Keywords.Add(keywords[i]);
            }
            // The first keyword becomes the default, so an empty keywords array throws here before
            // any prompt is shown.
            pko.Keywords.Default = keywords[0];
            pko.AllowNone = true;
            // The keyword list is not added to the prompt, so message has to name the choices
            // itself.
            pko.AppendKeywordsToMessage = false;
            PromptResult pr = ed.GetKeywords(pko);
            if (pr.Status == PromptStatus.OK)
                return pr.StringResult;
            else
                return "";
        }

        public static string GetString(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptResult pr = ed.GetString(message);
            if (pr.Status == PromptStatus.OK)
                return pr.StringResult;
            else
                return "";
        }

        public static double Double(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptDoubleResult pr = ed.GetDouble(message);
            if (pr.Status == PromptStatus.OK)
                return pr.Value;
            else
                return 0;
        }

        public static double Double(string message, double defultValue)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptDoubleOptions pd = new PromptDoubleOptions(message);
            pd.DefaultValue = defultValue;
            PromptDoubleResult pr = ed.GetDouble(pd);
            // defultValue is only what the prompt offers; a cancel still returns 0, not
            // defultValue.
            if (pr.Status == PromptStatus.OK)
                return pr.Value;
            else
                return 0;
        }

        public static int Int(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptIntegerResult pr = ed.GetInteger(message);
            if (pr.Status == PromptStatus.OK)
                return pr.Value;
            else
                return 0;
        }

        /// <summary>
        /// GetAngle yields radians, and 0 on cancel.
        /// </summary>
        public static double Angle(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptDoubleResult pr = ed.GetAngle(message);
            if (pr.Status == PromptStatus.OK)
                return pr.Value;
            else
                return 0;
        }

        public static Point3dCollection Corner(string baseword, string targetword)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // A cancelled base prompt gives the origin, and the rectangle is then anchored there.
            Point3d basePoint = Point(baseword);
            Point3d targetPoint = new Point3d();

            PromptCornerOptions pco = new PromptCornerOptions(targetword, basePoint);
            PromptPointResult pr = ed.GetCorner(pco);
            if (pr.Status == PromptStatus.OK)
            {
                targetPoint = pr.Value;
            }
            // Order is target first, then base; target stays at the origin if the corner prompt is
            // cancelled.
            Point3dCollection data = new Point3dCollection();
            data.Add(targetPoint);
            data.Add(basePoint);
            return data;
        }

        public static Point2dCollection CornerPoint2d(string baseword, string targetword)
        {
            Point2dCollection data = null;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            Point3d basePoint = Point(baseword);
            Point3d targetPoint = new Point3d();

            PromptCornerOptions pco = new PromptCornerOptions(targetword, basePoint);
            PromptPointResult pr = ed.GetCorner(pco);
            // The rectangle comes back as a closed loop of five points that starts and ends at the
            // base, e.g. base (0,0) and target (4,2) give (0,0),(4,0),(4,2),(0,2),(0,0); null
            // comes back if the corner is cancelled.
            if (pr.Status == PromptStatus.OK)
            {
                targetPoint = pr.Value;
                Point2d point1 = new Point2d(targetPoint.X, basePoint.Y);
                Point2d point2 = new Point2d(basePoint.X, targetPoint.Y);
                data = new Point2dCollection();
                data.Add(GeometryAlgorithmFunc.ToPoint2d(basePoint));
                data.Add(point1);
                data.Add(GeometryAlgorithmFunc.ToPoint2d(targetPoint));
                data.Add(point2);
                data.Add(GeometryAlgorithmFunc.ToPoint2d(basePoint));
            }
            return data;
        }
        public static Point3dCollection CornerPoint3d(string baseword, string targetword)
        {
            Point3dCollection data = null;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            Point3d basePoint = Point(baseword);
            Point3d targetPoint = new Point3d();

            PromptCornerOptions pco = new PromptCornerOptions(targetword, basePoint);
            PromptPointResult pr = ed.GetCorner(pco);
            if (pr.Status == PromptStatus.OK)
            {
                targetPoint = pr.Value;
                // The corner beside base along X takes base's Z and the one along Y takes target's
                // Z, so the loop is flat only when both picks share a Z.
                Point3d point1 = new Point3d(targetPoint.X, basePoint.Y, basePoint.Z);
                Point3d point2 = new Point3d(basePoint.X, targetPoint.Y, targetPoint.Z);
                data = new Point3dCollection();
                data.Add(basePoint);
                data.Add(point1);
                data.Add(targetPoint);
                data.Add(point2);
                data.Add(basePoint);
            }
            return data;
        }

        public static Point3d Point(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptPointResult pr = ed.GetPoint(message);
            if (pr.Status == PromptStatus.OK)
                return pr.Value;
            else
                return new Point3d();
        }

        /// <summary>
        /// The distance may be typed or picked as two points; cancel gives 0.
        /// </summary>
        public static double Distance(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptDoubleResult pr = ed.GetDistance(message);
            if (pr.Status == PromptStatus.OK)
                return pr.Value;
            else
                return 0;
        }

        public static string FileNameForOpen(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptFileNameResult pr = ed.GetFileNameForOpen(message);
            if (pr.Status == PromptStatus.OK)
            {
                return pr.StringResult;
            }
            return "";
        }

        public static string FileNameForOpen(string message, string filter)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptOpenFileOptions options = new PromptOpenFileOptions(message);
            // The message serves as both the prompt and the dialog title.
            options.DialogName = message;
            options.Filter = filter;
            PromptFileNameResult pr = ed.GetFileNameForOpen(options);
            if (pr.Status == PromptStatus.OK)
            {
                return pr.StringResult;
            }
            return "";
        }

        public static string FileNameForSave(string message)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptFileNameResult pr = ed.GetFileNameForSave(message);
            if (pr.Status == PromptStatus.OK)
            {
                return pr.StringResult;
            }
            return "";
        }

        /// <summary>
        /// flord is the starting folder and defultName the suggested file name; message is both
        /// prompt and dialog title.
        /// </summary>
        public static string FileNameForSave(string message, string flord, string defultName, string filter)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptSaveFileOptions options = new PromptSaveFileOptions(message);
            options.DialogName = message;
            options.InitialFileName = defultName;
            options.Filter = filter;
            options.InitialDirectory = flord;
            PromptFileNameResult pr = ed.GetFileNameForSave(options);
            if (pr.Status == PromptStatus.OK)
            {
                return pr.StringResult;
            }
            return "";
        }

        public static string Path() //得到文件夹路径
        {
            // The using block disposes the dialog; an empty string comes back when it is closed
            // without OK.
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK) //注意，此处一定要手动引入System.Window.Form空间，否则你如果使用默认的DialogResult会发现没有OK属性
                {
                    return fbd.SelectedPath.ToString();
                }
            }
            return "";
        }
    }
}
