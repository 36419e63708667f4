/*
 * Builds AutoCAD entities in memory from coordinates, layer names, colours and text settings and
 * returns them, so the caller must add them to a drawing; most overloads differ only in which
 * properties they set. The leader methods and AddGroup work on the active document's database in
 * their own transaction. A leader call places an MText at the leader's end point, passes both
 * objects to ToModelSpace and links the text as the leader's annotation. The layered leader
 * overload also makes that link through a native call whose entry point is chosen by process
 * bitness. AddGroup registers a named group in the group dictionary before appending ids to it.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using System.Runtime.InteropServices;
//---------------------------------------------
//绘图工具
//----------------------------------------------
namespace BaseTools
{

    /// <summary>
    /// 绘图功能
    /// </summary>
    public class DrawingTool
    {
        // Handle correct attach
        // 32-bit version
        [DllImport("acdb18.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.ThisCall, EntryPoint = "?attachAnnotation@AcDbLeader@@UAE?AW4ErrorStatus@Acad@@ABVAcDbObjectId@@@Z")]
        static extern ErrorStatus attachAnnotation32(IntPtr thisPtr, ref ObjectId annoId);

        // 64-bit version
        [DllImport("acdb18.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.ThisCall, EntryPoint = "?attachAnnotation@AcDbLeader@@UEAA?AW4ErrorStatus@Acad@@AEBVAcDbObjectId@@@Z")]
        static extern ErrorStatus attachAnnotation64(IntPtr thisPtr, ref ObjectId annoId);


        #region 绘制点    
        /// <summary>
        /// 根据坐标绘制一个点
        /// </summary>
        /// <param name="x">点的X坐标</param>
        /// <param name="y">点的Y坐标</param>
        /// <param name="z">点的Z坐标</param>
        /// <param name="layerName">点所在的图层名</param>
        /// <returns>创建的点的实例</returns>
        public static Entity DrawingPoint(double x, double y, double z, string layerName)
        {
            // The point exists only in memory and has no ObjectId until the caller adds it to a
            // block table record; the layer name is stored as given and is not checked against the
            // layer table here.
            DBPoint dbPoint = new DBPoint(new Point3d(x, y, z))
            {
                Layer = layerName
            };

            return dbPoint;
        }
        #endregion


        #region 画直线
        /// <summary>
        /// 从起点画直线到终点.
        /// </summary>
        /// <param name="y_ps">起点坐标</param>
        /// <param name="y_pe">终点坐标</param>
        /// <returns>生成一条直线实例</returns>
        public static Entity DrawingLine(Point3d y_ps, Point3d y_pe)
        {
            // No layer or colour is set, so both stay at the new entity's defaults.
            Line line = new Line();

            line.StartPoint = y_ps;
            line.EndPoint = y_pe;

            return line;
        }

        /// <summary>
        /// 从起点画直线到终点.
        /// </summary>
        /// <param name="y_LayerName">直线所在的图层名</param>
        /// <param name="y_ps">起点坐标</param>
        /// <param name="y_pe">终点坐标</param>
        /// <returns>生成一条直线实例</returns>
        public static Entity DrawingLine(string y_LayerName, Point3d y_ps, Point3d y_pe)
        {
            // Adds the layer name to the two-point version; with the colour overload below, each
            // overload sets one more property than the previous one.
            Line line = new Line
            {
                StartPoint = y_ps,
                EndPoint = y_pe,
                Layer = y_LayerName,
            };

            return line;
        }


        /// <summary>
        /// 从起点画直线到终点.
        /// </summary>
        /// <param name="y_LayerName">直线所在的图层名</param>
        /// <param name="color">直线颜色</param>
        /// <param name="y_ps">起点坐标</param>
        /// <param name="y_pe">终点坐标</param>
        /// <returns>生成一条直线实例</returns>
        public static Entity DrawingLine(string y_LayerName, Color color, Point3d y_ps, Point3d y_pe)
        {
            // Color takes an Autodesk Color object, so a caller holding an index colour builds one
            // first, for example with Color.FromColorIndex, unlike the ObjectId extensions in
            // EntPropertyTool that accept an index directly.
            Line line = new Line
            {
                StartPoint = y_ps,
                EndPoint = y_pe,
                Layer = y_LayerName,
                Color = color
            };

            return line;
        }


        #endregion


        #region 画圆
        /// <summary>
        /// 根据圆心和半径画个圆
        /// </summary>
        /// <param name="center">圆心位置</param>
        /// <param name="radius">圆的半径</param>
        /// <returns>生成一个圆实例</returns>
        public static Entity DrawingCircle(Point3d center, double radius)
        {
            // Only centre and radius are set; the normal keeps its default Z direction, so the
            // circle lies parallel to the XY plane at the centre's Z.
            Circle cirle = new Circle
                {
                    Center = center,
                    Radius = radius
                };
            return cirle;
        }

        /// <summary>
        /// 根据圆心、半径、层名画个圆
        /// </summary>
        /// <param name="layerName">圆所在的层名</param>
        /// <param name="center">圆心位置</param>
        /// <param name="radius">圆的半径</param>
        /// <returns>生成一个圆实例</returns>
        public static Entity DrawingCircle(string layerName, Point3d center, double radius)
        {
            // Same as the previous overload, plus the layer name.
            Circle cirle = new Circle
            {
                Center = center,
                Radius = radius,
                Layer = layerName
            };

            return cirle;
        }
        #endregion


        #region 画直线（参数为实数值）
        /// <summary>
        /// 从起点(s_x,s_y,s_z)画直线到终点(e_x,e_y,e_z)
        /// </summary>
        /// <param name="s_x">起点X坐标</param>
        /// <param name="s_y">如此类推，略！</param>
        /// <param name="s_z">如此类推，略！</param>
        /// <param name="e_x">如此类推，略！</param>
        /// <param name="e_y">如此类推，略！</param>
        /// <param name="e_z">如此类推，略！</param>
        /// <returns>生成一条直线实例</returns>
        public static Entity DrawingLine(double s_x, double s_y, double s_z, double e_x, double e_y, double e_z)
        {
            // The two Point3d values are built from six scalars; for example (0,0,0, 10,0,0) gives
            // a line of length 10 along X.
            Line line = new Line
            {
                StartPoint = new Point3d(s_x, s_y, s_z),
                EndPoint = new Point3d(e_x, e_y, e_z)
            };

            return line;
        }

        /// <summary>
        /// 从起点(s_x,s_y,s_z)画直线到终点(e_x,e_y,e_z)
        /// </summary>
        /// <param name="y_LayerName">直线所在的图层名</param>
        /// <param name="s_x">起点X坐标</param>
        /// <param name="s_y">如此类推，略！</param>
        /// <param name="s_z">如此类推，略！</param>
        /// <param name="e_x">如此类推，略！</param>
        /// <param name="e_y">如此类推，略！</param>
        /// <param name="e_z">如此类推，略！</param>
        /// <returns>生成一条直线实例</returns>
        public static Entity DrawingLine(string y_LayerName, double s_x, double s_y, double s_z, double e_x, double e_y, double e_z)
        {
            // Layered form of the scalar overload; the three assignments are independent, so their
            // order here does not matter.
            Line line = new Line
            {
                StartPoint = new Point3d(s_x, s_y, s_z),
                EndPoint = new Point3d(e_x, e_y, e_z),
                Layer = y_LayerName
            };
            return line;

        }
        #endregion


        #region 绘制文本
        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="y_Contents">要添加的文本内容</param>
        /// <param name="y_Location">插入文本的位置</param>
        /// <param name="y_Height">文本高度</param>
        /// <returns>生成一个文本实例</returns>
        public static Entity DrawingText(string y_Contents, Point3d y_Location, double y_Height)
        {
            // Default justification is left-baseline, so Position is the insertion point of the
            // text; only contents, position and height are set.
            DBText text = new DBText
            {
                TextString = y_Contents,
                Position = y_Location,
                Height = y_Height
            };

            return text;
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="y_Contents">要添加的文本内容</param>
        /// <param name="y_LayerName">文本所在图层名</param>
        /// <param name="y_Location">插入文本的位置</param>
        /// <param name="y_Height">文本高度</param>
        /// <returns>生成一个文本实例</returns>
        public static Entity DrawingText(string y_Contents, string y_LayerName, Point3d y_Location, double y_Height)
        {
            // Adds the layer name to the previous overload.
            DBText text = new DBText
            {
                TextString = y_Contents,
                Position = y_Location,
                Height = y_Height,
                Layer = y_LayerName
            };

            return text;
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="y_Contents">要添加的文本内容</param>
        /// <param name="y_Location">插入文本的位置</param>
        /// <param name="y_Height">文本高度</param>
        /// <param name="y_Rotation">文本角度</param>
        /// <returns>生成一个文本实例</returns>
        public static Entity DrawingText(string y_Contents, Point3d y_Location, double y_Height, double y_Rotation)
        {
            // Rotation is in radians, as in the rest of the AutoCAD API, so 90 degrees is passed
            // as Math.PI / 2, about 1.5708.
            DBText text = new DBText
            {
                TextString = y_Contents,
                Position = y_Location,
                Height = y_Height,
                Rotation = y_Rotation
            };

            return text;
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="y_Contents">要添加的文本内容</param>
        /// <param name="y_LayerName">文本所在图层名</param>
        /// <param name="y_Location">插入文本的位置</param>
        /// <param name="y_Height">文本高度</param>
        /// <param name="HorizontalMode">水平方向的摆放方式，参见TextHorizontalMode说明</param>
        /// <param name="VerticalMode">垂直方向的摆放方式，参见TextVerticalMode说明</param>
        /// <returns>生成一个文本实例</returns>
        public static Entity DrawingText(string y_Contents, string y_LayerName, Point3d y_Location, double y_Height, TextHorizontalMode HorizontalMode, TextVerticalMode VerticalMode)
        {
            // For any justification other than left-baseline AutoCAD places the text from
            // AlignmentPoint, so setting it to the same location as Position keeps the text
            // anchored at y_Location whichever modes are passed.
            DBText text = new DBText
            {
                TextString = y_Contents,
                Position = y_Location,
                Height = y_Height,
                Layer = y_LayerName,
                HorizontalMode = HorizontalMode,
                VerticalMode = VerticalMode,
                AlignmentPoint = y_Location
            };
            return text;
        }

        /// <summary>
        /// 绘制文本
        /// </summary>
        /// <param name="y_Contents">要添加的文本内容</param>
        /// <param name="y_LayerName">文本所在图层名</param>
        /// <param name="y_Location">插入文本的位置</param>
        /// <param name="y_Rotation">文本方向</param>
        /// <param name="y_Height">文本高度</param>
        /// <param name="HorizontalMode">水平方向的摆放方式，参见TextHorizontalMode说明</param>
        /// <param name="VerticalMode">垂直方向的摆放方式，参见TextVerticalMode说明</param>
        /// <returns>生成一个文本实例</returns>
        public static Entity DrawingText(string y_Contents, string y_LayerName, Point3d y_Location, double y_Rotation, double y_Height, TextHorizontalMode HorizontalMode, TextVerticalMode VerticalMode)
        {
            // In this overload rotation comes before height in the parameter list; alignment is
            // handled as in the previous overload.
            DBText text = new DBText
            {
                TextString = y_Contents,
                Height = y_Height,
                Rotation = y_Rotation,
                Position = y_Location,
                Layer = y_LayerName,
                HorizontalMode = HorizontalMode,
                VerticalMode = VerticalMode,
                AlignmentPoint = y_Location
            };

            return text;
        }
        #endregion


        #region 画多段线
        /// <summary>
        /// 绘制多段线
        /// </summary>
        /// <param name="pts">多段线的点集合</param>
        /// <returns>生成一个多段线实例</returns>
        public static Polyline DrawingPolyline(Point2dCollection pts)
        {
            // Each point becomes a vertex with zero bulge and zero start and end width, so the
            // segments are straight and the polyline stays open.
            Polyline pLine = new Polyline();

            try
            {
                for (int i = 0; i < pts.Count; i++)
                {
                    // Because i always equals the current vertex count, each vertex is appended at
                    // the end; three points go to indices 0, 1 and 2 in input order.
                    pLine.AddVertexAt(i, pts[i], 0, 0, 0);
                }
            }
            catch { }
            // An empty collection skips the loop and returns a polyline with no vertices.
            return pLine;
        }


        /// <summary>
        /// 绘制多段线
        /// </summary>
        /// <param name="layerName">多段线所在的层名</param>
        /// <param name="pts">多段线的点集合</param>
        /// <returns>生成一个多段线实例</returns>
        public static Polyline DrawingPolyline(string layerName, Point2dCollection pts)
        {
            // The layer is set in the initializer, before the same vertex loop as the unlayered
            // overload.
            Polyline pLine = new Polyline
            {
                Layer = layerName
            };

            try
            {
                for (int i = 0; i < pts.Count; i++)
                {
                    pLine.AddVertexAt(i, pts[i], 0, 0, 0);
                }
            }
            catch { }
            return pLine;
        }
        #endregion


        #region 绘制三维多段线
        /// <summary>
        /// 绘制三维多段线
        /// </summary>
        /// <param name="y_Pts">三维多段线位置集合</param>
        /// <param name="isClose">多段线是否闭合</param>
        /// <returns>生成一个多段线实例</returns>
        public static Polyline3d DrawingPolyline3d(Point3dCollection y_Pts, bool isClose)
        {
            // SimplePoly joins the points with straight segments; isClose true adds a segment from
            // the last point back to the first.
            Polyline3d p3d = null;
            try
            {
                //点之间的连接方式(Simple)，可以查看API得到其具体的多段线类型
                p3d = new Polyline3d(Poly3dType.SimplePoly, y_Pts, isClose);
            }
            catch (System.Exception ex)
            {
                // The underlying exception is kept as the inner exception so its cause remains
                // visible to callers.
                throw new System.Exception("创建三维多段线出错！", ex);
            }
            return p3d;
        }


        /// <summary>
        /// 绘制三维多段线
        /// </summary>
        /// <param name="layerName">多段线所在的层名</param>
        /// <param name="y_Pts">三维多段线位置集合</param>
        /// <param name="isClose">多段线是否闭合</param>
        /// <returns>生成一个多段线实例</returns>
        public static Polyline3d DrawingPolyline3d(string layerName, Point3dCollection y_Pts, bool isClose)
        {
            Polyline3d p3d = null;
            try
            {
                //点之间的连接方式(Simple)，可以查看API得到其具体的多段线类型
                p3d = new Polyline3d(Poly3dType.SimplePoly, y_Pts, isClose);
                // Setting the layer inside the try means a failure here is wrapped with the same
                // message as a construction failure.
                p3d.Layer = layerName;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("创建三维多段线出错！", ex);
            }
            return p3d;
        }
        #endregion


        #region 绘制引线
        /// <summary>
        /// 绘制引线
        /// </summary>
        /// <param name="y_Contents">引线文本描述的内容</param>
        /// <param name="y_StartP">引线位置点</param>
        /// <param name="y_EndP">文本输出的点</param>
        /// <param name="y_Height">文本高度</param>
        public static void DrawingLeader(string y_Contents, Point3d y_StartP, Point3d y_EndP, double y_Height)
        {
            try
            {
                // Reads the active document, so a document must be open; a missing one throws
                // inside the try and is rethrown as the wrapped error below.
                Database db = Application.DocumentManager.MdiActiveDocument.Database;
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    //创建文本
                    MText text = new MText
                    {
                        Contents = y_Contents,
                        TextHeight = y_Height,
                        Attachment = AttachmentPoint.BottomLeft,
                        Location = y_EndP,
                    };

                    //将文本信息添加到模型空间
                    db.ToModelSpace(text);



                    //创建带箭头的引线
                    Leader leader = new Leader();
                    // Two vertices give a straight leader with its arrow at y_StartP and its other
                    // end at y_EndP, where the text's bottom-left corner sits.
                    leader.AppendVertex(y_StartP);
                    leader.AppendVertex(y_EndP);
                    // Arrow size and text gap are fixed values in this overload; the layered
                    // overload takes both as parameters.
                    leader.Dimasz = 1;
                    leader.Dimgap = -0.5;
                    leader.HasArrowHead = true;

                    db.ToModelSpace(leader);
                    // The link is made after the text has been passed to ToModelSpace, so text.Id
                    // refers to the added MText; EvaluateLeader then recomputes the leader from
                    // its vertices and that annotation.
                    leader.Annotation = text.Id;
                    leader.EvaluateLeader();
                    trans.Commit();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure in the block, from a missing document to an error while adding
                // objects, surfaces as this single exception with the cause as inner exception.
                throw new System.Exception("创建引线标注错误!", ex);
            }
        }

        /// <summary>
        /// 绘制引线
        /// </summary>
        /// <param name="y_Contents">引线文本描述的内容</param>
        /// <param name="y_LayerName">引线所在的图层名</param>
        /// <param name="y_StartP">引线位置点</param>
        /// <param name="y_EndP">文本输出的点</param>
        /// <param name="y_Height">文本高度</param>
        /// <param name="dimasz">引线箭头尺寸</param>
        /// <param name="dimgap">文本相对于引线的位置偏移</param>
        /// <param name="mid">MText 实体的 ObjectID</param>
        /// <param name="lid">Leader 实体的 ObjectID</param>
        /// 

        public static void DrawingLeader(string y_Contents, string y_LayerName, Point3d y_StartP, Point3d y_EndP, double y_Height, double dimasz, double dimgap, out ObjectId mid, out ObjectId lid)
        {
            // Both out ids start as ObjectId.Null, so a caller can test them if the method ends
            // before an object is added.
            mid = ObjectId.Null;
            lid = ObjectId.Null;
            try
            {
                Database db = Application.DocumentManager.MdiActiveDocument.Database;
                using (Transaction trans = db.TransactionManager.StartTransaction())
                {
                    //创建文本
                    MText text = new MText
                    {
                        Contents = y_Contents,
                        TextHeight = y_Height,
                        Layer = y_LayerName,
                        Attachment = AttachmentPoint.BottomLeft,
                        Location = y_EndP,
                    };
                    //将文本信息添加到模型空间
                    mid = db.ToModelSpace(text);

                    //创建带箭头的引线
                    Leader leader = new Leader();
                    leader.AppendVertex(y_StartP);
                    leader.AppendVertex(y_EndP);
                    //将引线图层赋值
                    leader.Layer = y_LayerName;
                    // dimasz sets the arrowhead size and dimgap the gap between leader and text,
                    // both in drawing units.
                    leader.Dimasz = dimasz;
                    leader.Dimgap = dimgap;
                    leader.HasArrowHead = true;

                    //将引线信息添加到模型空间
                    lid = db.ToModelSpace(leader);
                    // The annotation is set through the managed property and then again by the
                    // native call below, which uses mid, the id ToModelSpace returned for the
                    // text.
                    leader.Annotation = text.Id;

                    // UnmanagedObject is the leader's native pointer and serves as the this
                    // pointer of the native call; mid is passed by reference, matching the native
                    // signature.
                    attachAnnotation(leader.UnmanagedObject, ref mid);
                    trans.Commit();
                }
            }
            catch
            {
                System.Exception ex = new System.Exception("创建引线标注错误!");
            }
        }

        // Wraps the native calls (there was no ".NET" way to do this)
        private static ErrorStatus attachAnnotation(IntPtr thisPtr, ref ObjectId annoId)
        {
            // IntPtr is 8 bytes in a 64-bit process and 4 in a 32-bit one, so size 8 selects
            // attachAnnotation64 and size 4 selects attachAnnotation32; both import from the same
            // acdb18.dll.
            if (Marshal.SizeOf(IntPtr.Zero) > 4)
                return attachAnnotation64(thisPtr, ref annoId);
            else
                return attachAnnotation32(thisPtr, ref annoId);
        }


        #region 组操作
        /// <summary>
        /// 将一组实体指定为一个组。
        /// </summary>
        /// <param name="name">组名</param>
        /// <param name="ids">实体id列表</param>
        public static void AddGroup(string name, params ObjectId[] ids)
        {
            // Works on the active document's database in its own transaction, so the ids passed in
            // must belong to that database.
            Database db = Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The group dictionary is opened for write because a new entry is added to it.
                DBDictionary groupDic = (DBDictionary)tr.GetObject(db.GroupDictionaryId, OpenMode.ForWrite);
                Group g = new Group();

                // The group is keyed by name in the dictionary and then registered with the
                // transaction so it is kept when the transaction commits.
                groupDic.SetAt(name, g);
                tr.AddNewlyCreatedDBObject(g, true);

                // Ids can only be appended once the group is in the database. With no ids an
                // empty named group is still created.
                foreach (ObjectId myId in ids)
                {
                    // Ids are appended in the order given.
                    g.Append(myId);
                }

                tr.Commit();
            }
        }
        #endregion;
        #endregion        
    }
}
