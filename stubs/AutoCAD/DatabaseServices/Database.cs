// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices): the in-memory drawing database, its transactions, block import/cloning and xrefs.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A drawing: block table (model and paper space), layer table (layer "0"), reg-app table and the
    /// named-object dictionary with its group dictionary. Objects are live: an object appended to it is
    /// in the drawing at once and changes to it need no commit.
    /// </summary>
    public sealed class Database : IDisposable
    {
        private long nextHandle = 1;
        private LayerTableRecord clayer;
        internal readonly BlockTable Blocks;
        internal readonly LayerTable Layers;
        internal readonly RegAppTable RegApps;
        private readonly DBDictionary namedObjects, groups;

        public Database() : this(true, false)
        {
        }

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            Blocks = Register(new BlockTable());
            Layers = Register(new LayerTable());
            RegApps = Register(new RegAppTable());
            namedObjects = Register(new DBDictionary());
            groups = new DBDictionary();
            namedObjects.SetAt("ACAD_GROUP", groups);
            Blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            Blocks.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            clayer = new LayerTableRecord { Name = "0" };
            Layers.Add(clayer);
            RegApps.Add(new RegAppTableRecord { Name = "ACAD" });
            TransactionManager = new TransactionManager();
        }

        public TransactionManager TransactionManager { get; }
        public string Filename { get; private set; } = "";
        public ObjectId BlockTableId => Blocks.ObjectId;
        public ObjectId LayerTableId => Layers.ObjectId;
        public ObjectId RegAppTableId => RegApps.ObjectId;
        public ObjectId GroupDictionaryId => groups.ObjectId;
        internal BlockTableRecord ModelSpace => (BlockTableRecord)Blocks.Find(BlockTableRecord.ModelSpace, false);

        /// <summary>The current layer, on which new entities are put.</summary>
        public ObjectId Clayer
        {
            get => clayer.ObjectId;
            set => clayer = (LayerTableRecord)value.Obj;
        }

        /// <summary>Lower corner of the extents of the model-space entities ((1e20,1e20,1e20) when there are none).</summary>
        public Point3d Extmin => Extents(true);

        /// <summary>Upper corner of the extents of the model-space entities ((-1e20,-1e20,-1e20) when there are none).</summary>
        public Point3d Extmax => Extents(false);

        private Point3d Extents(bool min)
        {
            var pts = ModelSpace.Entities.Where(e => !e.IsErased).SelectMany(e => e.ExtentPoints()).ToList();
            if (pts.Count == 0)
            {
                double v = min ? 1e20 : -1e20;
                return new Point3d(v, v, v);
            }
            Func<Func<Point3d, double>, double> f = c => min ? pts.Min(c) : pts.Max(c);
            return new Point3d(f(p => p.X), f(p => p.Y), f(p => p.Z));
        }

        /// <summary>Puts an object into this database with a new handle (and its sub-objects with it).</summary>
        internal T Register<T>(T obj) where T : DBObject
        {
            if (obj.Db != null)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.AlreadyInDb);
            }
            obj.Db = this;
            obj.HandleValue = nextHandle++;
            foreach (DBObject sub in obj.SubObjects().Where(o => o.Db == null))
            {
                Register(sub);
            }
            return obj;
        }

        /// <summary>Non-erased model-space entities in drawing order.</summary>
        internal IEnumerable<ObjectId> ModelSpaceIds() => ModelSpace.Entities.Where(e => !e.IsErased).Select(e => e.ObjectId).ToList();

        internal LayerTableRecord EnsureLayer(string name)
        {
            var rec = (LayerTableRecord)Layers.Find(name, false);
            if (rec == null)
            {
                rec = new LayerTableRecord { Name = name };
                Layers.Add(rec);
            }
            return rec;
        }

        /// <summary>Reads an ASCII DXF file into this database.</summary>
        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            if (!File.Exists(fileName))
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.FileNotFound, fileName);
            }
            DxfReader.Read(this, fileName);
            Filename = Path.GetFullPath(fileName);
        }

        /// <summary>Removes from ids every object still referenced: layers in use by an entity, the current layer and "0", blocks with references, layouts, reg-apps named in xdata.</summary>
        public void Purge(ObjectIdCollection ids)
        {
            var used = new HashSet<DBObject> { clayer, Layers.Find("0", false), RegApps.Find("ACAD", false) };
            foreach (BlockTableRecord b in Blocks.Records.Where(r => !r.IsErased))
            {
                if (b.IsLayout)
                {
                    used.Add(b);
                }
                foreach (Entity e in b.Entities.Where(x => !x.IsErased).SelectMany(x => new[] { x }.Concat(x.SubObjects().OfType<Entity>())))
                {
                    used.Add(Layers.Find(e.Layer, true));
                    used.Add((e as BlockReference)?.BlockTableRecord.Obj);
                    foreach (string app in e.XDataApps())
                    {
                        used.Add(RegApps.Find(app, true));
                    }
                }
            }
            for (int i = ids.Count - 1; i >= 0; i--)
            {
                if (used.Contains(ids[i].Obj))
                {
                    ids.RemoveAt(i);
                }
            }
        }

        /// <summary>Makes the model space of another database a block of this one (replacing a block of that name).</summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            BlockTableRecord btr = DefineBlock(blockName, dataBase.ModelSpace.Origin);
            CopyEntities(dataBase.ModelSpace, btr, "");
            return btr.ObjectId;
        }

        /// <summary>Copies block definitions (into the block table id) or entities (into the block id) of this database to the database of id.</summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            Database dest = id.Database;
            foreach (ObjectId src in identifiers)
            {
                if (src.Obj is BlockTableRecord b)
                {
                    dest.ImportBlock(b, cloning, "");
                }
                else if (src.Obj is Entity e && id.Obj is BlockTableRecord target)
                {
                    dest.CopyEntity(e, target, "");
                }
            }
        }

        /// <summary>Attaches a DXF file as an external reference: a block, marked as xref, holding the file's model space.</summary>
        public ObjectId AttachXref(string fileName, string blockName) => Xref(fileName, blockName, false);

        public ObjectId OverlayXref(string fileName, string blockName) => Xref(fileName, blockName, true);

        private ObjectId Xref(string fileName, string blockName, bool overlay)
        {
            var side = new Database(false, true);
            side.ReadDwgFile(fileName, FileShare.Read, true, null);
            BlockTableRecord btr = DefineBlock(blockName, Point3d.Origin);
            btr.IsFromExternalReference = true;
            CopyEntities(side.ModelSpace, btr, blockName + "|");
            return btr.ObjectId;
        }

        /// <summary>This drawing (node 0) and the xref blocks it holds, each referenced from node 0.</summary>
        public XrefGraph GetHostDwgXrefGraph(bool includeGhosts)
        {
            var root = new XrefGraphNode(Path.GetFileNameWithoutExtension(Filename));
            var graph = new XrefGraph();
            graph.Nodes.Add(root);
            foreach (BlockTableRecord b in Blocks.Records.OfType<BlockTableRecord>().Where(r => !r.IsErased && r.IsFromExternalReference))
            {
                var node = new XrefGraphNode(b.Name);
                root.Outs.Add(node);
                graph.Nodes.Add(node);
            }
            return graph;
        }

        public void Dispose()
        {
        }

        private BlockTableRecord DefineBlock(string name, Point3d origin)
        {
            var btr = (BlockTableRecord)Blocks.Find(name, false);
            if (btr == null)
            {
                btr = new BlockTableRecord { Name = name };
                Blocks.Add(btr);
            }
            btr.Entities.ForEach(e => e.Erase());
            btr.Origin = origin;
            return btr;
        }

        /// <summary>The block of that name here, copied from another database when missing (or when replacing).</summary>
        private BlockTableRecord ImportBlock(BlockTableRecord src, DuplicateRecordCloning cloning, string prefix)
        {
            if (src.Db == this)
            {
                return src;
            }
            string name = src.IsLayout ? src.Name : prefix + src.Name;
            var existing = (BlockTableRecord)Blocks.Find(name, false);
            if (existing != null && cloning != DuplicateRecordCloning.Replace)
            {
                return existing;
            }
            BlockTableRecord btr = DefineBlock(name, src.Origin);
            CopyEntities(src, btr, prefix);
            return btr;
        }

        private void CopyEntities(BlockTableRecord from, BlockTableRecord to, string prefix)
        {
            foreach (Entity e in from.Entities.Where(x => !x.IsErased).ToList())
            {
                CopyEntity(e, to, prefix);
            }
        }

        /// <summary>Copies an entity of another database into a block here, bringing its layer and block along by name.</summary>
        private void CopyEntity(Entity e, BlockTableRecord to, string prefix)
        {
            var c = (Entity)e.Copy();
            c.Layer = ImportLayer(e, prefix);
            if (e is BlockReference br && br.BlockTableRecord.Obj is BlockTableRecord b)
            {
                ((BlockReference)c).BlockTableRecord = ImportBlock(b, DuplicateRecordCloning.Ignore, prefix).ObjectId;
            }
            to.AppendEntity(c);
            foreach (AttributeReference a in (e as BlockReference)?.AttributeCollection.Items.Where(x => !x.IsErased) ?? Enumerable.Empty<AttributeReference>())
            {
                var ac = (AttributeReference)a.Copy();
                ac.Layer = ImportLayer(a, prefix);
                ((BlockReference)c).AttributeCollection.AppendAttribute(ac);
            }
        }

        private string ImportLayer(Entity e, string prefix)
        {
            string name = e.Layer == "0" ? "0" : prefix + e.Layer;
            if (!Layers.Has(name))
            {
                LayerTableRecord rec = EnsureLayer(name);
                if (e.Db?.Layers.Find(e.Layer, true) is LayerTableRecord src)
                {
                    rec.CopyFrom(src);
                }
            }
            return name;
        }
    }

    /// <summary>Hands out transactions; they nest, and ending one (commit or not) keeps every change (there is no rollback).</summary>
    public class TransactionManager
    {
        private readonly List<Transaction> active = new List<Transaction>();

        internal TransactionManager()
        {
        }

        public Transaction TopTransaction => active.LastOrDefault();

        public Transaction StartTransaction()
        {
            var t = new Transaction(this);
            active.Add(t);
            return t;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode) => Transaction.Open(id, mode, false);

        /// <summary>The object entered the database when it was appended; nothing is left to record.</summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        internal void End(Transaction t) => active.Remove(t);
    }

    public class Transaction : IDisposable
    {
        internal Transaction(TransactionManager manager)
        {
            TransactionManager = manager;
        }

        public TransactionManager TransactionManager { get; }

        /// <summary>The object of the id; an erased one only when openErased is set.</summary>
        internal static DBObject Open(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.NullObjectId);
            }
            if (id.IsErased && !openErased)
            {
                throw new Runtime.Exception(Runtime.ErrorStatus.WasErased);
            }
            return id.Obj;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode) => Open(id, mode, false);
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => Open(id, mode, openErased);

        /// <summary>The object entered the database when it was appended; nothing is left to record.</summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        public void Commit() => TransactionManager.End(this);
        public void Dispose() => TransactionManager.End(this);
    }

    public class GraphNode
    {
        internal readonly List<GraphNode> Outs = new List<GraphNode>();
        public int NumOut => Outs.Count;
        public GraphNode Out(int index) => Outs[index];
    }

    public class XrefGraphNode : GraphNode
    {
        internal XrefGraphNode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>Whether the xref is reached through another xref; the stand-in loads no xrefs of xrefs.</summary>
        public bool IsNested => false;
    }

    public class XrefGraph
    {
        internal readonly List<XrefGraphNode> Nodes = new List<XrefGraphNode>();
        public int NumNodes => Nodes.Count;
        public XrefGraphNode GetXrefNode(int nodeIndex) => Nodes[nodeIndex];
    }

    public class GraphNodeCollection : Collection<GraphNode>, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
