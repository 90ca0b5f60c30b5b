/*
 * STAND-IN for the CAD host's drawing database (Autodesk.AutoCAD.DatabaseServices), written for
 * running the plug-in off the host: an in-memory database with symbol tables, model space and
 * transactions that open its objects and roll back what they added unless committed. Only the
 * members the plug-in calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

    public enum AnnotativeStates { NotApplicable = 0, False = 1, True = 2 }

    /// <summary>Refers to one object of a database; the null id refers to none.</summary>
    public struct ObjectId : IEquatable<ObjectId>
    {
        internal readonly DBObject Target;
        internal ObjectId(DBObject target) { Target = target; }
        public static ObjectId Null => default(ObjectId);
        public bool IsNull => Target == null;
        public bool IsErased => Target != null && Target.IsErased;
        public Database Database => Target?.Database;

        /// <summary>As on the host, only inside a transaction, which keeps it open until it ends.</summary>
        public DBObject GetObject(OpenMode mode)
        {
            if (Target == null) throw new InvalidOperationException("eNullObjectId");
            var top = Target.Database?.TransactionManager.TopTransaction ?? throw new InvalidOperationException("eNoActiveTransactions");
            if (mode == OpenMode.ForWrite) top.OpenForWrite(Target);
            return Target;
        }

        public bool Equals(ObjectId o) => ReferenceEquals(Target, o.Target);
        public override bool Equals(object o) => o is ObjectId id && Equals(id);
        public override int GetHashCode() => Target == null ? 0 : Target.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
    }

    public class ObjectIdCollection : IEnumerable<ObjectId>
    {
        readonly List<ObjectId> ids = new List<ObjectId>();
        public int Count => ids.Count;
        public ObjectId this[int index] => ids[index];
        public int Add(ObjectId id) { ids.Add(id); return ids.Count - 1; }
        public bool Contains(ObjectId id) => ids.Contains(id);
        public IEnumerator<ObjectId> GetEnumerator() => ids.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class DBObject : IDisposable
    {
        public ObjectId ObjectId => Database == null ? ObjectId.Null : new ObjectId(this);
        public ObjectId Id => ObjectId;
        public ObjectId OwnerId { get; internal set; }
        public Database Database { get; internal set; }
        public bool IsErased { get; internal set; }
        public bool IsWriteEnabled { get; internal set; }
        public bool IsDisposed { get; private set; }

        /// <summary>As on the host, only while the object is open for write.</summary>
        public void Erase()
        {
            if (!IsWriteEnabled) throw new InvalidOperationException("eNotOpenForWrite");
            IsErased = true;
        }
        public void Dispose() { IsDisposed = true; }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    /// <summary>Records by name, without regard to case, as the host's tables do.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        internal readonly List<SymbolTableRecord> Records = new List<SymbolTableRecord>();

        public bool Has(string name) => Find(name) != null;

        public ObjectId this[string name] =>
            (Find(name) ?? throw new KeyNotFoundException("eKeyNotFound: " + name)).ObjectId;

        public ObjectId Add(SymbolTableRecord record)
        {
            if (!IsWriteEnabled) throw new InvalidOperationException("eNotOpenForWrite");
            return Insert(record);
        }

        internal ObjectId Insert(SymbolTableRecord record)
        {
            if (string.IsNullOrEmpty(record.Name)) throw new ArgumentException("eInvalidInput: a record needs a name");
            if (Has(record.Name)) throw new ArgumentException("eDuplicateRecordName: " + record.Name);
            record.Database = Database;
            record.OwnerId = ObjectId;
            Records.Add(record);
            Database.Created(record);
            return record.ObjectId;
        }

        SymbolTableRecord Find(string name) =>
            Records.FirstOrDefault(r => !r.IsErased && string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<ObjectId> GetEnumerator() =>
            Records.Where(r => !r.IsErased).Select(r => r.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockTable : SymbolTable { }
    public class LayerTable : SymbolTable { }
    public class LinetypeTable : SymbolTable { }
    public class TextStyleTable : SymbolTable { }
    public class DimStyleTable : SymbolTable { }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        internal readonly List<Entity> Entities = new List<Entity>();

        /// <summary>Takes the entity into this block; an entity with no layer gets the current one.</summary>
        public ObjectId AppendEntity(Entity entity)
        {
            if (entity.Database != null) throw new InvalidOperationException("eAlreadyInDb");
            entity.Database = Database;
            entity.OwnerId = ObjectId;
            if (entity.LayerId.IsNull) entity.LayerId = Database.Clayer;
            Entities.Add(entity);
            Database.Created(entity);
            return entity.ObjectId;
        }

        public IEnumerator<ObjectId> GetEnumerator() =>
            Entities.Where(e => !e.IsErased).Select(e => e.ObjectId).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public ObjectId LinetypeObjectId { get; set; }
    }

    public class LinetypeTableRecord : SymbolTableRecord
    {
        public string AsciiDescription { get; set; }
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
        public double TextSize { get; set; }
        public double XScale { get; set; } = 1;
        public double ObliquingAngle { get; set; }
        public bool IsVertical { get; set; }
        /// <summary>Bit 2 writes the text backwards, bit 4 upside down.</summary>
        public byte FlagBits { get; set; }
        public AnnotativeStates Annotative { get; set; } = AnnotativeStates.False;
        public bool PaperOrientation { get; private set; }
        public void SetPaperOrientation(bool value) { PaperOrientation = value; }
    }

    public class DimStyleTableRecord : SymbolTableRecord
    {
        public double Dimscale { get; set; } = 1;
        public double Dimtxt { get; set; } = 2.5;
        public double Dimasz { get; set; } = 2.5;
        public double Dimexe { get; set; } = 1.25;
        public double Dimexo { get; set; } = 0.625;
        public double Dimgap { get; set; } = 0.625;
        public int Dimdec { get; set; } = 4;
        public ObjectId Dimtxsty { get; set; }
        public Color Dimclrt { get; set; } = Color.FromColorIndex(ColorMethod.ByBlock, 0);
        /// <summary>Name of the arrowhead block; empty means closed filled.</summary>
        public string DimblkName { get; set; } = "";
    }

    public class Database : IDisposable
    {
        readonly BlockTable blocks = new BlockTable();
        readonly LayerTable layers = new LayerTable();
        readonly LinetypeTable linetypes = new LinetypeTable();
        readonly TextStyleTable textStyles = new TextStyleTable();
        readonly DimStyleTable dimStyles = new DimStyleTable();

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            foreach (var t in new SymbolTable[] { blocks, layers, linetypes, textStyles, dimStyles }) t.Database = this;
            TransactionManager = new TransactionManager(this);
            if (!buildDefaultDrawing) return;
            CurrentSpaceId = blocks.Insert(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            foreach (var n in new[] { "ByBlock", "ByLayer", "Continuous" }) linetypes.Insert(new LinetypeTableRecord { Name = n });
            Clayer = layers.Insert(new LayerTableRecord { Name = "0", LinetypeObjectId = linetypes["Continuous"] });
            Textstyle = textStyles.Insert(new TextStyleTableRecord { Name = "Standard" });
            Dimstyle = dimStyles.Insert(new DimStyleTableRecord { Name = "Standard", Dimtxsty = Textstyle });
        }

        public ObjectId BlockTableId => blocks.ObjectId;
        public ObjectId LayerTableId => layers.ObjectId;
        public ObjectId LinetypeTableId => linetypes.ObjectId;
        public ObjectId TextStyleTableId => textStyles.ObjectId;
        public ObjectId DimStyleTableId => dimStyles.ObjectId;
        public ObjectId CurrentSpaceId { get; }
        public ObjectId Clayer { get; set; }
        public ObjectId Textstyle { get; set; }
        public ObjectId Dimstyle { get; set; }
        public TransactionManager TransactionManager { get; }

        /// <summary>
        /// The host reads the definition from a linetype file. This stand-in has no such files, so
        /// it adds the record by name and notes the file it would have been read from.
        /// </summary>
        public void LoadLineTypeFile(string name, string fileName)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("eInvalidInput: linetype name");
            if (linetypes.Has(name)) throw new ArgumentException("eDuplicateRecordName: " + name);
            linetypes.Insert(new LinetypeTableRecord { Name = name, AsciiDescription = name + " (" + fileName + ")" });
        }

        internal void Created(DBObject o) => TransactionManager.TopTransaction?.Track(o);

        public void Dispose() { }
    }

    public class TransactionManager
    {
        readonly Database db;
        readonly Stack<Transaction> open = new Stack<Transaction>();
        internal TransactionManager(Database db) { this.db = db; }
        public Transaction TopTransaction => open.Count == 0 ? null : open.Peek();

        public Transaction StartTransaction()
        {
            var t = new Transaction(this);
            open.Push(t);
            return t;
        }

        internal void Ended(Transaction t) { if (open.Count > 0 && open.Peek() == t) open.Pop(); }
    }

    /// <summary>Objects added while it is open are taken out again unless it is committed.</summary>
    public class Transaction : IDisposable
    {
        readonly TransactionManager manager;
        readonly List<DBObject> created = new List<DBObject>();
        readonly List<DBObject> writing = new List<DBObject>();
        bool ended;
        internal Transaction(TransactionManager manager) { this.manager = manager; }

        internal void Track(DBObject o) => created.Add(o);

        internal void OpenForWrite(DBObject o)
        {
            if (!o.IsWriteEnabled) { o.IsWriteEnabled = true; writing.Add(o); }
        }

        public DBObject GetObject(ObjectId id, OpenMode mode) => id.GetObject(mode);

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (obj.Database == null) throw new InvalidOperationException("eNotInDatabase");
        }

        public void Commit() { created.Clear(); End(); }

        public void Abort()
        {
            foreach (var o in created) o.IsErased = true;
            created.Clear();
            End();
        }

        void End()
        {
            if (ended) return;
            ended = true;
            writing.ForEach(o => o.IsWriteEnabled = false);
            manager.Ended(this);
        }

        public void Dispose() { if (!ended) Abort(); }
    }
}
