/*
 * Stores and reads one text value per CAD object as extended data under two fixed registered
 * application names, one for entities and one for block table records. Each setter opens the
 * object for write in a transaction on the active document's database, registers the name if it is
 * absent, assigns a buffer holding the name and then the string, and commits. Readers fetch the
 * data for the same name and take entry 1, the string after the name entry, while IsXdata only
 * tests whether that data exists. The names are static, so every caller of these methods shares
 * one slot per object.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;


namespace BaseTools
{
    /// <summary>
    /// 使用前请先确保使用 只能1个项目一个项目使用，确保没有APPName的冲突
    /// </summary>
    public static class XdataTool
    {
        /// <summary>
        /// Registered application name used by SetXdata, both GetXdata overloads and IsXdata; data
        /// written under a different name is not found by these readers.
        /// </summary>
        static string appName = "LabelID";//应用程序名
        /// <summary>
        /// Separate name used only by SetDwgXdata and GetDwgXdata, so a block table record's value
        /// is kept apart from the entity value.
        /// </summary>
        static string dwgAppName = "打印路径";//应用程序名,目前只用于导图

        /// <summary>
        /// 对指定对象ObjectId设置或添加应用程序名和扩展数据
        /// </summary>
        /// <param name="id">ObjectId</param>
        /// <param name="value">扩展数据</param>
        public static void SetXdata(this ObjectId id, string value)
        {
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // The id must refer to an entity: for any other object this gives null and the
                // next line throws. The object also has to belong to the active document's
                // database, because the transaction is started there.
                Entity ent = ts.GetObject(id, OpenMode.ForWrite) as Entity;
                RegAppTable rat = (RegAppTable)ts.GetObject(ent.Database.RegAppTableId, OpenMode.ForWrite);

                // XData can only be attached under a name that is in the registered-application
                // table, so the name is added once per database. AddNewlyCreatedDBObject ties the
                // new record to this transaction, so it is committed along with the XData.
                if (!rat.Has(appName))
                {
                    RegAppTableRecord ratr = new RegAppTableRecord();
                    ratr.Name = appName;
                    rat.Add(ratr);
                    ent.Database.TransactionManager.AddNewlyCreatedDBObject(ratr, true);
                }

                ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, value));

                // Assigning XData replaces only the groups of the applications named in the
                // buffer, so a second call overwrites this value and leaves other applications'
                // data on the entity in place.
                ent.XData = rb;
                ts.Commit();
            }
        }
        /// <summary>
        /// 获得CAD对象在本程序应用程序名下的扩展数据值
        /// </summary>
        /// <param name="obj">DBObject</param>
        /// <returns>扩展属性值</returns>
        public static string GetXdata(this DBObject obj)
        {
            // Index 0 is the application-name entry and index 1 is the stored string. When the
            // object has no data under the name this call throws rather than returning an empty
            // string, so IsXdata is the check to run first.
            TypedValueList tvList = (TypedValueList)obj.GetXDataForApplication(appName);
            return tvList[1].Value.ToString();
        }


        /// <summary>
        /// 对Dwg图纸对象ObjectId设置或添加应用程序名和扩展数据
        /// </summary>
        /// <param name="id">ObjectId</param>
        /// <param name="value">扩展数据</param>
        public static void SetDwgXdata(this ObjectId id, string value)
        {
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // Same steps as SetXdata, but the id must name a block table record and the value
                // is stored under the drawing name.
                BlockTableRecord btr = ts.GetObject(id, OpenMode.ForWrite) as BlockTableRecord;
                RegAppTable rat = (RegAppTable)ts.GetObject(btr.Database.RegAppTableId, OpenMode.ForWrite);

                if (!rat.Has(dwgAppName))
                {
                    RegAppTableRecord ratr = new RegAppTableRecord();
                    ratr.Name = dwgAppName;
                    rat.Add(ratr);
                    btr.Database.TransactionManager.AddNewlyCreatedDBObject(ratr, true);
                }

                ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, dwgAppName));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, value));

                btr.XData = rb;
                ts.Commit();
            }
        }
        /// <summary>
        /// 获得Dwg图纸对象在导图应用程序名下的扩展数据值
        /// </summary>
        /// <param name="obj">DBObject</param>
        /// <returns>扩展属性值</returns>
        public static string GetDwgXdata(this DBObject obj)
        {
            TypedValueList tvList = (TypedValueList)obj.GetXDataForApplication(dwgAppName);
            // Missing data gives an empty string instead of an exception.
            if (tvList != null && tvList.Count > 0)
                return tvList[1].Value.ToString();
            else return "";
        }


        //以下两个方法不能混用
        /// <summary>
        /// 读取指定对象ObjectId的扩展数据
        /// </summary>
        /// <param name="id">要读取的图形对象</param>
        /// <returns>获取的扩展属性值</returns>
        public static string GetXdata(this ObjectId id)
        {
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // Opens any database object for read, not only entities, and returns the same
                // string as the DBObject overload; it throws in the same way when there is no data
                // under the name.
                DBObject obj = ts.GetObject(id, OpenMode.ForRead);
                TypedValueList tvList = (TypedValueList)obj.GetXDataForApplication(appName);
                TypedValue tvState = tvList[1];
                return tvState.Value.ToString();
            }
        }
        /// <summary>
        /// 检验ObjectId是否含有本程序对应的Xdata
        /// </summary>
        /// <param name="objId">ObjectId</param>
        /// <returns>是否含有本程序对应的Xdata</returns>
        public static bool IsXdata(this ObjectId objId)
        {
            bool isXdata = false;
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                DBObject obj = ts.GetObject(objId, OpenMode.ForRead);
                // The method first checks that the object has any XData, then fetches the data
                // under this program's name, and returns true only when that second fetch gives a
                // buffer.
                if (obj.XData != null)
                {
                    ResultBuffer rb = obj.GetXDataForApplication(appName);
                    if (rb != null)
                    {
                        isXdata = true;
                    }
                }
                ts.Commit();
            }
            return isXdata;
        }

    }
}
