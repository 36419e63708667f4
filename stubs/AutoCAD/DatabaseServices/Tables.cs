// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices): symbol tables and records (blocks, layers, reg-apps, views), dictionaries and groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; } = "";
    }

    /// <summary>A table of named records; names compare without case. Enumeration skips erased records.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        internal readonly List<SymbolTableRecord> Records = new List<SymbolTableRecord>();

        /// <summary>The live record of that name, else (when asked) an erased one, else null.</summary>
        internal SymbolTableRecord Find(string name, bool erasedToo)
        {
            var all = Records.Where(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)).ToList();
            return all.FirstOrDefault(r => !r.IsErased) ?? (erasedToo ? all.LastOrDefault() : null);
        }

        public bool Has(string key) => Find(key, false) != null;

        /// <summary>The record of that name (an erased one only when no live one has it).</summary>
        public ObjectId this[string key] => (Find(key, true) ?? throw new Runtime.Exception(Runtime.ErrorStatus.KeyNotFound, key)).ObjectId;

        public ObjectId Add(SymbolTableRecord value)
        {
            if (Has(value.Name))
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.DuplicateRecordName, value.Name);
            }
            Db.Register(value);
            Records.Add(value);
            return value.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Records.Where(r => !r.IsErased).Select(r => r.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class BlockTable : SymbolTable
    {
    }

    public sealed class LayerTable : SymbolTable
    {
    }

    public sealed class RegAppTable : SymbolTable
    {
    }

    public sealed class RegAppTableRecord : SymbolTableRecord
    {
    }

    public sealed class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
        public bool IsPlottable { get; set; } = true;
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;

        internal void CopyFrom(LayerTableRecord r)
        {
            Color = r.Color;
            IsOff = r.IsOff;
            IsFrozen = r.IsFrozen;
            IsLocked = r.IsLocked;
            IsPlottable = r.IsPlottable;
            LineWeight = r.LineWeight;
        }
    }

    /// <summary>A block definition (or model/paper space): its entities in drawing order. Enumeration skips erased ones.</summary>
    public sealed class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        public const string PaperSpace = "*Paper_Space";
        internal readonly List<Entity> Entities = new List<Entity>();

        public Point3d Origin { get; set; }
        public bool IsFromExternalReference { get; set; }
        public bool IsLayout => Name.Equals(ModelSpace, StringComparison.OrdinalIgnoreCase) || Name.StartsWith(PaperSpace, StringComparison.OrdinalIgnoreCase);
        public bool IsAnonymous => Name.StartsWith("*") && !IsLayout;

        public ObjectId AppendEntity(Entity entity)
        {
            if (!entity.HasLayer)
            {
                entity.Layer = (Db.Clayer.Obj as LayerTableRecord)?.Name ?? "0";
            }
            Db.Register(entity);
            Entities.Add(entity);
            return entity.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => Entities.Where(e => !e.IsErased).Select(e => e.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A view: centre (in display coordinates), height and width of the shown area.</summary>
    public class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 1;
        public double Width { get; set; } = 1;
    }

    public struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }
        public ObjectId Value { get; }
    }

    /// <summary>Named objects; keys compare without case.</summary>
    public sealed class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        private readonly List<KeyValuePair<string, DBObject>> entries = new List<KeyValuePair<string, DBObject>>();

        private int IndexOf(string key) => entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase) && !e.Value.IsErased);


        public ObjectId GetAt(string key)
        {
            int i = IndexOf(key);
            if (i < 0)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.KeyNotFound, key);
            }
            return entries[i].Value.ObjectId;
        }

        /// <summary>Adds the object under the key (into this dictionary's database); an entry of the same key is replaced.</summary>
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            int i = IndexOf(searchKey);
            if (i >= 0)
            {
                entries[i].Value.Erase();
                entries.RemoveAt(i);
            }
            if (newValue.Db == null)
            {
                Db.Register(newValue);
            }
            entries.Add(new KeyValuePair<string, DBObject>(searchKey, newValue));
            return newValue.ObjectId;
        }

        public IEnumerator<DBDictionaryEntry> GetEnumerator() => entries.Where(e => !e.Value.IsErased).Select(e => new DBDictionaryEntry(e.Key, e.Value.ObjectId)).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A named set of entities, kept in the group dictionary.</summary>
    public sealed class Group : DBObject
    {
        private readonly List<ObjectId> ids = new List<ObjectId>();

        public bool Has(Entity entity) => ids.Contains(entity.ObjectId);

        public void Append(ObjectId id)
        {
            if (!ids.Contains(id))
            {
                ids.Add(id);
            }
        }

        public ObjectId[] GetAllEntityIds() => ids.Where(i => !i.IsErased).ToArray();
    }

    public static class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database db) => db.ModelSpace.ObjectId;
    }

    public static class HostApplicationServices
    {
        /// <summary>The database the program works on; the host sets it to the active document's.</summary>
        public static Database WorkingDatabase { get; set; }
    }
}
