// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices): ids, handles, typed values, result buffers, extents and the enums callers use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1
    }

    public enum Intersect
    {
        OnBothOperands = 0,
        ExtendThis = 1,
        ExtendArgument = 2,
        ExtendBoth = 3
    }

    public enum LineWeight
    {
        ByLineWeightDefault = -3,
        LineWeight050 = 50
    }

    public enum TextHorizontalMode
    {
        TextLeft = 0,
        TextCenter = 1,
        TextRight = 2,
        TextAlign = 3,
        TextMid = 4,
        TextFit = 5
    }

    public enum TextVerticalMode
    {
        TextBase = 0,
        TextVerticalMid = 2,
        TextTop = 3
    }

    public enum AttachmentPoint
    {
        TopLeft = 1,
        BottomLeft = 7,
        BottomRight = 9
    }

    public enum HatchPatternType
    {
        PreDefined = 1
    }

    [Flags]
    public enum HatchLoopTypes
    {
        Default = 0,
        Outermost = 16
    }

    public enum Poly3dType
    {
        SimplePoly = 0
    }

    public enum DuplicateRecordCloning
    {
        Ignore = 1,
        Replace = 2
    }

    /// <summary>DXF group codes, as used in typed values, selection filters and xdata.</summary>
    public enum DxfCode
    {
        Operator = -4,
        Start = 0,
        BlockName = 2,
        LayerName = 8,
        Coordinates = 10,
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001
    }

    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }

        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    /// <summary>Refers to an object of a database; the Null id refers to none.</summary>
    public struct ObjectId
    {
        internal readonly DBObject Obj;

        internal ObjectId(DBObject obj)
        {
            Obj = obj;
        }

        public static ObjectId Null => default(ObjectId);
        public bool IsNull => Obj == null;
        public bool IsErased => Obj != null && Obj.IsErased;
        public Handle Handle => Obj == null ? new Handle(0) : Obj.Handle;
        public Database Database => Obj?.Database;
        public static bool operator ==(ObjectId a, ObjectId b) => ReferenceEquals(a.Obj, b.Obj);
        public static bool operator !=(ObjectId a, ObjectId b) => !ReferenceEquals(a.Obj, b.Obj);
        public override bool Equals(object obj) => obj is ObjectId id && id == this;
        public override int GetHashCode() => Obj == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(Obj);

        /// <summary>The handle in hexadecimal, in parentheses, e.g. "(2A)".</summary>
        public override string ToString() => "(" + Handle + ")";
    }

    public class ObjectIdCollection : Collection<ObjectId>
    {
        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids)
        {
            foreach (ObjectId id in ids)
            {
                Add(id);
            }
        }
    }

    /// <summary>Source id to clone id in AutoCAD; nothing here reads it, so the cloning calls leave it empty.</summary>
    public class IdMapping
    {
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = (short)typeCode;
            Value = value;
        }

        public short TypeCode { get; }
        public object Value { get; }
        public override string ToString() => "(" + TypeCode + "," + Value + ")";
    }

    public sealed class ResultBuffer : IEnumerable<TypedValue>, IDisposable
    {
        private readonly List<TypedValue> values = new List<TypedValue>();

        public ResultBuffer()
        {
        }

        public ResultBuffer(params TypedValue[] values)
        {
            this.values.AddRange(values);
        }

        public void Add(TypedValue value) => values.Add(value);
        public TypedValue[] AsArray() => values.ToArray();
        public IEnumerator<TypedValue> GetEnumerator() => values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Does nothing in this stub, whereas AutoCAD's ResultBuffer frees its native memory when
        /// disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public struct Extents3d
    {
        private bool set;

        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }

        public void AddPoint(Point3d p)
        {
            MinPoint = set ? new Point3d(Math.Min(MinPoint.X, p.X), Math.Min(MinPoint.Y, p.Y), Math.Min(MinPoint.Z, p.Z)) : p;
            MaxPoint = set ? new Point3d(Math.Max(MaxPoint.X, p.X), Math.Max(MaxPoint.Y, p.Y), Math.Max(MaxPoint.Z, p.Z)) : p;
            set = true;
        }
    }
}
