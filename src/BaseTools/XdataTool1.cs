/*
 * Maps DataTable contents to entity extended data and back, one group of three entries per field:
 * the field name as a registered application name, the value as text, then the .NET type's short
 * name as text. SetdataFromRow takes fields from the column names and row 0, and SetdataFromCol
 * from rows of name, value and type; each field is assigned separately, so the groups build up on
 * the entity. The readers walk the XData in steps of three to rebuild typed one-row tables, list
 * fields, look up a value, check the layout or delete a field. ObjectId overloads open the object
 * in an active-document transaction and delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Data;

namespace BaseTools
{
    /// <summary>
    /// 用CASE格式进行Xdata的操作
    /// </summary>
    public class XdataTool1
    {
        /// <summary>
        /// 根据Datatable生成CAD中的Xdata, 将table所有数据放入到XDATA中
        ///  生成实体的XData
        /// </summary>
        /// <param name="objId">实体本身</param>
        /// <param name="table">传入的Datatble, 必须包含类型的列</param>
        public static void SetdataFromRow(ObjectId objId, DataTable table)
        {
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // objId must be an entity in the active document's database. The transaction
                // belongs to that document, while new names are registered through objId's own
                // database.
                Entity ent = ts.GetObject(objId, OpenMode.ForWrite) as Entity;
                RegAppTable rat = (RegAppTable)ts.GetObject(objId.Database.RegAppTableId, OpenMode.ForWrite);

                // Each column becomes one field. Example: a column "ID" of type Int32 holding 5 in
                // row 0 writes the group "ID", "5", "Int32".
                foreach (DataColumn dc in table.Columns)
                {
                    string appName = dc.ColumnName;
                    // A field name has to be registered before XData can use it; a name that is
                    // already registered is reused as it is.
                    if (!rat.Has(appName))
                    {
                        RegAppTableRecord ratr = new RegAppTableRecord();
                        ratr.Name = appName;
                        rat.Add(ratr);
                        objId.Database.TransactionManager.AddNewlyCreatedDBObject(ratr, true);
                    }

                    ResultBuffer rb = new ResultBuffer();
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName));
                    // Only row 0 is read, so an empty table throws here and any further rows are
                    // ignored. The value is stored as text, as SetdataFromCol stores it.
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, table.Rows[0][dc].ToString()));
                    // This is the type's short name without its namespace, which the readers
                    // prefix with "System."; Type.GetType resolves such a name only for System
                    // types in the core library.
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, dc.DataType.Name));
                    // Assigning XData replaces only the group of the application named in the
                    // buffer, so each column adds or overwrites its own group and the groups of
                    // earlier columns stay.
                    ent.XData = rb;
                }
                ts.Commit();
            }
        }

        /// <summary>
        /// 根据Datatable生成CAD中的Xdata，Datatble的列必须有属性列，内容列和类型列
        /// </summary>
        /// <param name="objId">实体的ID</param>
        /// <param name="table">DataTable，必须包含类型的列</param>
        public static void SetdataFromCol(ObjectId objId, DataTable table)
        {
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                Entity ent = ts.GetObject(objId, OpenMode.ForWrite) as Entity;
                RegAppTable rat = (RegAppTable)ts.GetObject(objId.Database.RegAppTableId, OpenMode.ForWrite);
                // Each row is one field: column 0 holds the name, 1 the value and 2 the type name,
                // all written as text. The type text is stored unchanged, so it must be a short
                // name such as "Double" for the typed readers to resolve it.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    // Two rows with the same name write the same application group, so the later
                    // row's value replaces the earlier one.
                    string appName = table.Rows[i][0].ToString();

                    if (!rat.Has(appName))
                    {
                        RegAppTableRecord ratr = new RegAppTableRecord();
                        ratr.Name = appName;
                        rat.Add(ratr);
                        objId.Database.TransactionManager.AddNewlyCreatedDBObject(ratr, true);
                    }

                    ResultBuffer rb = new ResultBuffer();
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, appName));
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, table.Rows[i][1].ToString()));
                    rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, table.Rows[i][2].ToString()));
                    ent.XData = rb;
                }
                ts.Commit();
            }
        }

        /// <summary>
        /// 从Entity实体中把Xdata的数据存放在DataTable中, 
        /// 并会存放实体的CadId, 并根据XData中的类型列进行生成相应的列类型
        /// </summary>
        /// <param name="ent">要获取XData的实体</param>
        /// <returns>获取到的DataTable</returns>
        public static DataTable GetXdataTable(Entity ent)
        {
            // The reader expects XData as repeated triples of name, value and type name; any other
            // count or order misreads the groups or runs past the end. An entity without XData
            // gives a null list, and then a table that holds no XData, here and in the readers
            // below.
            DataTable dt = new DataTable();
            DataColumn dc;
            DataRow dr = dt.NewRow();

            TypedValueList tvlist = (TypedValueList)ent.XData;
            dc = new DataColumn();
            dc.ColumnName = "CAD_ID";
            dc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dc);
            // The entity's handle goes into the first column, CAD_ID, which XdataTableForExport
            // removes again.
            dr["CAD_ID"] = ent.Handle;
            for (int i = 0; tvlist != null && i < tvlist.Count; i += 3)
            {
                string appName = tvlist[i].Value.ToString();
                dc = new DataColumn();
                dc.ColumnName = appName;
                // Fields named ID and GUID get fixed Int32 and Guid types whatever type name is
                // stored. All others use "System." plus the stored name, so "Double" gives
                // System.Double.
                if (appName == "ID") dc.DataType = System.Type.GetType("System.Int32");
                else if (appName == "GUID") dc.DataType = System.Type.GetType("System.Guid");
                else dc.DataType = System.Type.GetType("System." + tvlist[i + 2].Value);
                // A field named CAD_ID would repeat the column added above, and Add would throw.
                dt.Columns.Add(dc);
                try
                {
                    // The row converts the stored text to the column type, so "12.5" in a Double
                    // column becomes 12.5. An empty string that fails conversion is stored as
                    // DBNull, and any other failed conversion leaves the cell at its default.
                    dr[appName] = tvlist[i + 1].Value;
                }
                catch
                {
                    if (tvlist[i + 1].Value.ToString() == "") dr[appName] = DBNull.Value;
                }
            }

            dt.Rows.Add(dr);
            return dt;
        }


        /// <summary>
        /// 根据模版Table从获取的XdataTable中获取数据，并转换类型
        /// 通过列名对应，不对应的列类型为String
        /// xdatatable的转换为temp的类型,除去CAD_ID
        /// </summary>
        /// <param name="Ent">cad实体</param>
        /// <param name="temp">设备属性表</param>
        /// <returns>满足要求的设备属性表</returns>
        public static DataTable XdataTableForm(Entity Ent, DataTable temp)
        {
            // Clone copies the template's columns and types but none of its rows, so the result
            // holds exactly the one row filled here.
            DataTable dt = temp.Clone();
            DataRow dr = dt.NewRow();
            TypedValueList tvlist = (TypedValueList)Ent.XData;
            for (int i = 0; tvlist != null && i < tvlist.Count; i += 3)
            {
                string appName = tvlist[i].Value.ToString();
                // Only fields whose name matches a template column are copied, converted to that
                // column's type. Other fields are dropped, and template columns without a matching
                // field stay at their default.
                if (dt.Columns.Contains(appName))
                {
                    try
                    {
                        // As in GetXdataTable, an empty value that can't be converted becomes
                        // DBNull.
                        dr[appName] = tvlist[i + 1].Value;
                    }
                    catch
                    {
                        if (tvlist[i + 1].Value.ToString() == "") dr[appName] = DBNull.Value;
                    }
                }
            }

            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// 从Entity实体中把Xdata的数据存放在DataTable中, 
        /// 并会存放实体的CadId， 按照已有的DataTable进行生成类型
        /// </summary>
        /// <param name="ent">要获取XData的实体</param>
        /// <param name="config">用来配置DataTable的类型</param>
        /// <returns>获取到的DataTable</returns>
        public static DataTable GetXdataTable(Entity ent, DataTable config)
        {
            DataTable dt = new DataTable();
            DataColumn dc;
            DataRow dr = dt.NewRow();

            TypedValueList tvlist = (TypedValueList)ent.XData;
            dc = new DataColumn();
            dc.ColumnName = "CAD_ID";
            dc.DataType = System.Type.GetType("System.String");
            dt.Columns.Add(dc);
            dr["CAD_ID"] = ent.Handle;
            for (int i = 0; tvlist != null && i < tvlist.Count; i += 3)
            {
                string appName = tvlist[i].Value.ToString();//原始AppName
                //把config的表的结构导入
                foreach (DataRow drtemp in config.Rows)
                {
                    if (drtemp[0].ToString().ToUpper() == appName.ToUpper())//找见对应AppName的项并写上其列名
                    {
                        dc = new DataColumn();
                        dc.ColumnName = drtemp[1].ToString();

                        // The column type still comes from the stored type name, not from config.
                        dc.DataType = System.Type.GetType("System." + tvlist[i + 2].Value);
                        dt.Columns.Add(dc);
                        try
                        {
                            dr[drtemp[1].ToString()] = tvlist[i + 1].Value;
                        }
                        catch
                        {
                            if (tvlist[i + 1].Value.ToString() == "") dr[drtemp[1].ToString()] = DBNull.Value;
                        }
                    }
                    else if (drtemp[1].ToString().ToUpper() == appName.ToUpper())//找见对应列名的项并写上原先AppName
                    {
                        // When the field matches a display name, the column keeps the stored name.
                        dc = new DataColumn();
                        dc.ColumnName = appName;

                        dc.DataType = System.Type.GetType("System." + tvlist[i + 2].Value);
                        dt.Columns.Add(dc);
                        try
                        {
                            dr[appName] = tvlist[i + 1].Value;
                        }
                        catch
                        {
                            if (tvlist[i + 1].Value.ToString() == "") dr[appName] = DBNull.Value;
                        }
                    }
                }
            }
            dt.Rows.Add(dr);
            return dt;
        }

        /// <summary>
        /// 传入ObjectId进行操作
        /// 从Entity实体中把Xdata的数据存放在DataTable中, 
        /// 并会存放实体的CadId
        /// </summary>
        /// <param name="objId">要获取XData的实体</param>
        /// <returns>DataTable</returns>
        public static DataTable GetXdataTable(ObjectId objId)
        {
            DataTable dt = new DataTable();
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // The cast throws for a non-entity object. The object is only read, so the commit
                // writes nothing.
                Entity ent = (Entity)ts.GetObject(objId, OpenMode.ForRead);
                dt = GetXdataTable(ent);
                ts.Commit();
            }
            return dt;
        }

        /// <summary>
        /// 从XData中正常列出列名,不包括ID,类型等
        /// </summary>
        /// <param name="ent">要获取XData的实体</param>
        /// <returns>获取到的DataTable</returns>
        public static DataTable GetNormalXdataTable(Entity ent)
        {
            DataTable dt = new DataTable();
            DataColumn dc;
            DataRow dr = dt.NewRow();

            TypedValueList tvlist = (TypedValueList)ent.XData;

            // Same walk as GetXdataTable, but without the CAD_ID column and without the fixed
            // types for ID and GUID; every column type comes from the stored type name.
            for (int i = 0; tvlist != null && i < tvlist.Count; i += 3)
            {
                string appName = tvlist[i].Value.ToString();
                dc = new DataColumn();
                dc.ColumnName = appName;

                dc.DataType = System.Type.GetType("System." + tvlist[i + 2].Value);

                dt.Columns.Add(dc);
                try
                {
                    dr[appName] = tvlist[i + 1].Value;
                }
                catch
                {
                    if (tvlist[i + 1].Value.ToString() == "") dr[appName] = DBNull.Value;
                }
            }
            dt.Rows.Add(dr);
            return dt;
        }


        /// <summary>
        /// 通过ObjectId的方式传入相应的XData
        /// 从XData中正常列出列名,不包括ID,类型等
        /// </summary>
        /// <param name="objId">要获取XData的实体对象ID</param>
        /// <returns>获取到的DataTable</returns>
        public static DataTable GetNormalXdataTable(ObjectId objId)
        {
            DataTable dt = new DataTable();
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                Entity ent = (Entity)ts.GetObject(objId, OpenMode.ForRead);
                dt = GetNormalXdataTable(ent);
                ts.Commit();
            }
            return dt;
        }


        /// <summary>
        /// 列属性值表格（列名应为属性值，不表示类型）
        /// 从XData中获得相应的属性的列的表格,包含3列,属性，值,类型
        /// </summary>
        /// <param name="ent">要获取XData的实体</param>
        /// <returns>获取到的DataTable</returns>
        public static DataTable GetXdataColTable(Entity ent)
        {
            // Columns added by name alone are String columns, so each field is listed as text: one
            // row per group of three, holding the name, the value and the type name.
            DataTable dt = new DataTable();
            dt.Columns.Add("属性");
            dt.Columns.Add("值");
            dt.Columns.Add("类型");

            DataRow dr;
            TypedValueList tvlist = (TypedValueList)ent.XData;
            for (int i = 0; tvlist != null && i < tvlist.Count; i += 3)
            {
                dr = dt.NewRow();
                dr["属性"] = tvlist[i].Value;
                dr["值"] = tvlist[i + 1].Value;
                dr["类型"] = tvlist[i + 2].Value;
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// 列属性值表格（列名应为属性值，不表示类型）
        /// 从XData中获得相应的属性的列的表格,包含3列,属性，值,类型
        /// </summary>
        /// <param name="objId">要获取XData的实体对象ID</param>
        /// <returns>获取到的DataTable</returns>
        public static DataTable GetXdataColTable(ObjectId objId)
        {
            DataTable dt = new DataTable();
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                Entity ent = (Entity)ts.GetObject(objId, OpenMode.ForRead);
                dt = GetXdataColTable(ent);
                ts.Commit();
            }
            return dt;

        }


        /// <summary>
        /// 根据实体与应用程序名,获得相应的Xdata值
        /// </summary>
        /// <param name="ent">要获取XData的实体</param>
        /// <param name="AppName">应用程序名</param>
        /// <returns>获取到的属性值</returns>
        public static object GetValueByAppName(Entity ent, string AppName)
        {
            object value = null;
            if (ent.XData == null)
                return null;
            TypedValueList tvlist = (TypedValueList)ent.XData;
            // Names are compared case-insensitively and the first match wins; no match, or no
            // XData at all, returns null. The value is the stored text and is not converted to its
            // type.
            for (int i = 0; i < tvlist.Count; i += 3)
            {
                if (tvlist[i].Value.ToString().ToLower() == AppName.ToLower())
                {
                    value = tvlist[i + 1].Value;
                    break;
                }
            }
            return value;
        }




        /// <summary>
        /// 根据实体与应用程序名,获得相应的Xdata值
        /// </summary>
        /// <param name="id">实体对象</param>
        /// <param name="appName">应用程序名</param>
        /// <returns>属性值</returns>
        public static object GetValueByAppName(ObjectId id, string appName)
        {
            object value = null;
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                // A non-entity gives null here. Returning inside the using disposes the
                // transaction without a commit, which changes nothing because the object was only
                // read.
                Entity ent = ts.GetObject(id, OpenMode.ForRead) as Entity;
                if (ent == null)
                    return null;
                value = GetValueByAppName(ent, appName);
                ts.Commit();
            }
            return value;
        }



        /// <summary>
        ///根据实体与应用程序名,获取value和Datatype
        /// </summary>
        /// <param name="ent">实体对象</param>
        /// <param name="AppName">应用程序名</param>
        /// <param name="v_DataType">输出字符串对应的Type类型</param>
        /// <returns>属性值</returns>
        public static object GetValueByAppName(Entity ent, string AppName, out Type v_DataType)
        {
            object value = null;
            if (ent.XData == null) { v_DataType = null; return null; }
            TypedValueList tvlist = (TypedValueList)ent.XData;
            Type dataType = null;
            for (int i = 0; i < tvlist.Count; i += 3)
            {
                if (tvlist[i].Value.ToString().ToLower() == AppName.ToLower())
                {
                    value = tvlist[i + 1].Value;
                    // The type is resolved as in the table readers, so a type name that can't be
                    // resolved gives a null type even when a value is found.
                    dataType = System.Type.GetType("System." + tvlist[i + 2].Value);
                    break;
                }
            }
            v_DataType = dataType;
            return value;
        }

        /// <summary>
        ///根据实体与应用程序名,获取value和Datatype
        /// </summary>
        /// <param name="id">实体对象</param>
        /// <param name="appName">应用程序名</param>
        /// <param name="v_DataType">输出字符串对应的Type类型</param>
        /// <returns>属性值</returns>
        public static object GetValueByAppName(ObjectId id, string appName, out Type v_DataType)
        {
            object value = null;
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction ts = db.TransactionManager.StartTransaction())
            {
                Entity ent = ts.GetObject(id, OpenMode.ForRead) as Entity;
                if (ent == null)
                { v_DataType = null; return null; }
                value = GetValueByAppName(ent, appName, out v_DataType);
                ts.Commit();
            }
            return value;
        }


        /// <summary>
        /// 用于导出的Datatable
        /// </summary>
        /// <param name="objId">CAD实体ID</param>
        /// <returns>返回没包括CAD_ID的Datatable</returns>
        public static DataTable XdataTableForExport(ObjectId objId)
        {
            // CAD_ID comes from GetXdataTable; removing it leaves only the fields, typed as that
            // method types them.
            DataTable dt = GetXdataTable(objId);
            if (dt.Columns.Contains("CAD_ID")) dt.Columns.Remove("CAD_ID");
            return dt;
        }

        /// <summary>
        /// 用于导出的Datatable
        /// </summary>
        /// <param name="Ent">CAD实体</param>
        /// <returns>返回没包括CAD_ID的Datatable</returns>
        public static DataTable XdataTableForExport(Entity Ent)
        {
            DataTable dt = GetXdataTable(Ent);
            if (dt.Columns.Contains("CAD_ID")) dt.Columns.Remove("CAD_ID");
            return dt;
        }

        /// <summary>
        /// 用于导出的Datatable
        /// </summary>
        /// <param name="Ent">CAD实体</param>
        /// <param name="config">XdataList输出的Datatable</param>
        /// <returns>返回没包括CAD_ID的Datatable</returns>
        public static DataTable XdataTableForExport(Entity Ent, DataTable config)
        {
            // With config the field columns take their names from the mapping, so CAD_ID is the
            // only column removed.
            DataTable dt = GetXdataTable(Ent, config);
            if (dt.Columns.Contains("CAD_ID")) dt.Columns.Remove("CAD_ID");
            return dt;
        }

        /// <summary>
        /// 当是自己定义的Xdata时返回true，否则返回false
        /// </summary>
        /// <param name="objId">CAD实体ID</param>
        /// <returns></returns>
        public static bool IsXdata(ObjectId objId)
        {
            bool isXdata = false;
            using (Transaction ts = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                // The cast throws for a non-entity object.
                Entity ent = (Entity)ts.GetObject(objId, OpenMode.ForRead);
                isXdata = IsXdata(ent);
                ts.Commit();
            }
            return isXdata;
        }


        /// <summary>
        /// 当是自己定义的Xdata时返回true，否则返回false
        /// </summary>
        /// <param name="ent">CAD实体</param>
        /// <returns></returns>
        public static bool IsXdata(Entity ent)
        {
            bool isXdata = false;

            TypedValueList tvList = (TypedValueList)ent.XData;
            if (tvList == null) return false;
            // Fewer than 12 entries means fewer than four groups of three, so the entity is not
            // treated as written in this layout.
            if (tvList.Count < 12) return false;//至少需要4组属性

            // Each group must be a name entry followed by two text entries, and the first mismatch
            // returns false. If the count isn't a multiple of three and all earlier groups match,
            // the last group reads past the end and throws.
            for (int i = 0; i < tvList.Count; i += 3)
            {
                if (tvList[i].TypeCode == (int)DxfCode.ExtendedDataRegAppName && tvList[i + 1].TypeCode == (int)DxfCode.ExtendedDataAsciiString &&
                    tvList[i + 2].TypeCode == (int)DxfCode.ExtendedDataAsciiString)
                {
                    isXdata = true;
                }
                else
                {
                    isXdata = false;
                    break;
                }
            }
            return isXdata;
        }



        /// <summary>
        /// 删除指定id的对象上的指定名为strAppName的扩展数据
        /// </summary>
        /// <param name="oid">扩展数据所附着的图形对象</param>
        /// <param name="strAppName">扩展数据的应用程序名</param>
        /// <returns>bool</returns>
        public static bool DelAttribute(ObjectId oid, string strAppName)
        {
            bool done = false;
            try
            {
                using (Transaction ts = Application.DocumentManager.MdiActiveDocument.TransactionManager.StartTransaction())
                {
                    // A buffer holding only the application name removes that application's data
                    // from the object and leaves the groups of other applications. If the name is
                    // not registered, the assignment fails, control goes to the catch and the
                    // method returns false.
                    TypedValue tvAppName = new TypedValue((int)DxfCode.ExtendedDataRegAppName, strAppName);
                    ResultBuffer rbList = new ResultBuffer(tvAppName);
                    Entity ent = (Entity)ts.GetObject(oid, OpenMode.ForWrite);
                    ent.XData = rbList;
                    ent.Dispose();
                    ts.Commit();
                    done = true;
                }
            }
            catch
            {
                // Any failure, including a non-entity id or a failed open, returns false instead
                // of throwing.
                return false;
            }
            return done;
        }
    }
}
