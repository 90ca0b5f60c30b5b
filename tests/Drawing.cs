using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;

// The host, its active drawing and the preview are shared by all tests.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace obsaNex.Tests
{
    /// <summary>
    /// Opens a new drawing in the stand-in host and reads back its model space.
    /// </summary>
    static class Drawing
    {
        public static Database New()
        {
            Acad.DocumentManager.MdiActiveDocument = Acad.DocumentManager.Add("acad.dwt");
            return Acad.DocumentManager.MdiActiveDocument.Database;
        }

        public static List<Entity> ModelSpace(Database db)
        {
            using (db.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)db.BlockTableId.GetObject(OpenMode.ForRead);
                var ms = (BlockTableRecord)bt[BlockTableRecord.ModelSpace].GetObject(OpenMode.ForRead);
                return ms.Select(id => (Entity)id.GetObject(OpenMode.ForRead)).Where(e => !e.IsErased).ToList();
            }
        }

        public static ObjectId Add(Database db, Entity entity)
        {
            BaseModel.ToModelSpace(new List<Entity> { entity });
            return entity.ObjectId;
        }
    }
}
