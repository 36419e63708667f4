// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.EditorInput): prompt options and results, selection filters and sets, jigs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    /// <summary>
    /// Five members numbered 0 to 4 here; AutoCAD's PromptStatus gives them other values (OK is
    /// 5100, while Error, Cancel and Keyword are negative) and also has Modeless and Other.
    /// </summary>
    public enum PromptStatus
    {
        None,
        OK,
        Keyword,
        Cancel,
        Error
    }

    public class KeywordCollection
    {
        internal readonly List<string> Names = new List<string>();

        public string Default { get; set; }

        public int Count => Names.Count;

        public void Add(string globalName)
        {
            Names.Add(globalName);
        }

        /// <summary>The keyword the answer names: the whole keyword or a unique start of it, in any case.</summary>
        internal string Match(string answer)
        {
            string k = Names.FirstOrDefault(n => string.Equals(n, answer, StringComparison.OrdinalIgnoreCase));
            if (k != null)
                return k;
            List<string> starts = Names.Where(n => n.StartsWith(answer, StringComparison.OrdinalIgnoreCase)).ToList();
            return starts.Count == 1 ? starts[0] : null;
        }
    }

    public abstract class PromptOptions
    {
        protected PromptOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }

        public KeywordCollection Keywords { get; } = new KeywordCollection();

        public bool AppendKeywordsToMessage { get; set; } = true;

        public bool AllowNone { get; set; }
    }

    public class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message)
        {
        }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message)
        {
        }

        public bool UseBasePoint { get; set; }

        public Point3d BasePoint { get; set; }
    }

    public class PromptCornerOptions : PromptPointOptions
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message)
        {
            BasePoint = basePoint;
            UseBasePoint = true;
        }
    }

    public class PromptDoubleOptions : PromptOptions
    {
        double defaultValue;

        public PromptDoubleOptions(string message) : base(message)
        {
        }

        /// <summary>The value Enter gives; setting it also sets UseDefaultValue.</summary>
        public double DefaultValue
        {
            get { return defaultValue; }
            set
            {
                defaultValue = value;
                UseDefaultValue = true;
            }
        }

        public bool UseDefaultValue { get; set; }
    }

    public class PromptEntityOptions : PromptOptions
    {
        internal readonly List<KeyValuePair<Type, bool>> Allowed = new List<KeyValuePair<Type, bool>>();
        internal string RejectMessage;

        public PromptEntityOptions(string message) : base(message)
        {
        }

        public void SetRejectMessage(string message)
        {
            RejectMessage = message;
        }

        /// <summary>
        /// Adds the class without checking that SetRejectMessage was called first; AutoCAD throws
        /// when AddAllowedClass comes before a reject message is set.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch)
        {
            Allowed.Add(new KeyValuePair<Type, bool>(type, exactMatch));
        }
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
    }

    public abstract class PromptFileOptions : PromptOptions
    {
        protected PromptFileOptions(string message) : base(message)
        {
        }

        public string DialogName { get; set; }

        public string Filter { get; set; }

        public string InitialFileName { get; set; }

        public string InitialDirectory { get; set; }
    }

    public class PromptOpenFileOptions : PromptFileOptions
    {
        public PromptOpenFileOptions(string message) : base(message)
        {
        }
    }

    public class PromptSaveFileOptions : PromptFileOptions
    {
        public PromptSaveFileOptions(string message) : base(message)
        {
        }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text)
        {
            Status = status;
            StringResult = text;
        }

        public PromptStatus Status { get; }

        public string StringResult { get; }

        public override string ToString() => "(" + Status + "," + StringResult + ")";
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, string text, Point3d value) : base(status, text)
        {
            Value = value;
        }

        public Point3d Value { get; }
    }

    public class PromptDoubleResult : PromptResult
    {
        internal PromptDoubleResult(PromptStatus status, string text, double value) : base(status, text)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus status, string text, int value) : base(status, text)
        {
            Value = value;
        }

        public int Value { get; }
    }

    public class PromptFileNameResult : PromptResult
    {
        internal PromptFileNameResult(PromptStatus status, string text) : base(status, text)
        {
        }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus status, string text, ObjectId id) : base(status, text)
        {
            ObjectId = id;
        }

        public ObjectId ObjectId { get; }
    }

    public class PromptNestedEntityResult : PromptEntityResult
    {
        internal PromptNestedEntityResult(PromptStatus status, string text, ObjectId id) : base(status, text, id)
        {
        }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(SelectionSet value)
        {
            Value = value;
            Status = value == null ? PromptStatus.Error : PromptStatus.OK;
        }

        internal PromptSelectionResult(PromptStatus status)
        {
            Status = status;
        }

        public PromptStatus Status { get; }

        public SelectionSet Value { get; }
    }

    public class SelectionSet
    {
        readonly ObjectId[] ids;

        internal SelectionSet(IEnumerable<ObjectId> ids)
        {
            this.ids = ids.ToArray();
        }

        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
    }

    /// <summary>
    /// A selection filter: type name (0), layer (8) and block name (2) with AutoCAD's wildcards
    /// (* ? and , between alternatives, in any case), a point (10), and the groups -4 "&lt;or" … "or&gt;"
    /// and "&lt;and" … "and&gt;"; the top level is an "and".
    /// </summary>
    public class SelectionFilter
    {
        readonly TypedValue[] values;

        public SelectionFilter(TypedValue[] value)
        {
            values = value;
        }

        internal bool Matches(Entity e)
        {
            int i = 0;
            return Group(e, ref i, "and");
        }

        bool Group(Entity e, ref int i, string op)
        {
            bool any = false, all = true;
            while (i < values.Length)
            {
                TypedValue v = values[i++];
                string s = Convert.ToString(v.Value);
                bool r;
                if (v.TypeCode == (int)DxfCode.Operator && s.EndsWith(">"))
                    break;
                // Any group code other than the operators, 0, 8, 2 and 10 makes the entry fail
                // here, whereas AutoCAD also filters on codes such as color (62) and compares
                // values with relational -4 operators.
                if (v.TypeCode == (int)DxfCode.Operator)
                    r = Group(e, ref i, s.TrimStart('<').ToLowerInvariant());
                else if (v.TypeCode == (int)DxfCode.Start)
                    r = Wild(e.DxfName, s);
                else if (v.TypeCode == (int)DxfCode.LayerName)
                    r = Wild(e.Layer, s);
                else if (v.TypeCode == (int)DxfCode.BlockName)
                    r = e is BlockReference && Wild(((BlockReference)e).Name, s);
                else if (v.TypeCode == (int)DxfCode.Coordinates)
                    r = v.Value is Point3d && MainPoint(e).IsEqualTo((Point3d)v.Value);
                else
                    r = false;
                any |= r;
                all &= r;
            }
            return op == "or" ? any : all;
        }

        /// <summary>
        /// Only *, ? and the comma act as wildcards here; characters that AutoCAD's wildcard
        /// matching also treats specially, such as #, @, ~, brackets and the backquote, are matched
        /// literally.
        /// </summary>
        internal static bool Wild(string text, string pattern)
        {
            return pattern.Split(',').Any(p => Regex.IsMatch(text ?? "", "^" + Regex.Escape(p).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                RegexOptions.IgnoreCase | RegexOptions.Singleline));
        }

        /// <summary>The point DXF writes in group 10 of the entity.</summary>
        static Point3d MainPoint(Entity e)
        {
            if (e is BlockReference) return ((BlockReference)e).Position;
            if (e is DBText) return ((DBText)e).Position;
            if (e is MText) return ((MText)e).Location;
            if (e is Circle) return ((Circle)e).Center;
            if (e is Line) return ((Line)e).StartPoint;
            if (e is DBPoint) return ((DBPoint)e).Position;
            List<Point3d> pts = e.OutlinePoints();
            return pts.Count > 0 ? pts[0] : Point3d.Origin;
        }
    }

    public enum SamplerStatus
    {
        OK,
        NoChange,
        Cancel
    }

    [Flags]
    public enum UserInputControls
    {
        Accept3dCoordinates = 1,
        NoNegativeResponseAccepted = 2,
        NoZeroResponseAccepted = 4
    }

    /// <summary>
    /// Only Crosshair is defined here; AutoCAD's CursorType offers many more cursor kinds.
    /// </summary>
    public enum CursorType
    {
        Crosshair
    }

    public class JigPromptPointOptions : PromptPointOptions
    {
        public JigPromptPointOptions(string message) : base(message)
        {
        }

        public UserInputControls UserInputControls { get; set; }

        public CursorType Cursor { get; set; }
    }

    /// <summary>What a jig's Sampler reads its input from: the editor's prompts.</summary>
    public class JigPrompts
    {
        readonly Editor editor;

        internal JigPrompts(Editor editor)
        {
            this.editor = editor;
        }

        /// <summary>
        /// Answers with one ordinary point prompt, so each Sampler call gets a single typed or
        /// picked point rather than the stream of cursor positions AutoCAD feeds a jig while
        /// dragging.
        /// </summary>
        public PromptPointResult AcquirePoint(JigPromptPointOptions options) => editor.GetPoint(options);
    }

    public abstract class Jig
    {
    }

    public abstract class DrawJig : Jig
    {
        protected abstract SamplerStatus Sampler(JigPrompts prompts);

        protected abstract bool WorldDraw(GraphicsInterface.WorldDraw draw);

        internal SamplerStatus Sample(JigPrompts prompts) => Sampler(prompts);

        internal bool Draw(GraphicsInterface.WorldDraw draw) => WorldDraw(draw);
    }
}
