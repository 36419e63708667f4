/*
 * Enumerations with fixed numbers: a building category under EvdaRen, and under BaseTools a
 * character set, font family, font pitch and result-buffer type codes. The explicit values keep
 * conversions to and from int stable.
 */
namespace EvdaRen {
    /// <summary>
    /// 获取或设置建筑物的类型
    /// </summary>
    public enum BuildType {
        /// <summary>
        /// Values run from 0 to 5 in declaration order.
        /// </summary>
        住宅=0,
        商业=1,
        地下室=2,
        办公=3,
        厂房=4,
        其他=5,
    }

}
namespace BaseTools {
    /// <summary>
    /// 字符集，对应Autodesk.AutoCAD.GraphicsInterface枚举类型
    /// 中国人一般用[GB2312 =134]
    /// </summary>
    public enum FontCharSet {
        Ansi = 0,
        Default = 1,
        GB2312 = 134,
        Big5 = 136,
        OEM = 255
    }
    /// <summary>
    /// 字体族的跨平台信息
    /// </summary>
    public enum FontFamily {
        Dontcare = 0,
        Roman = 16,
        Swiss = 32,
        Modern = 48,
        Script = 64,
        Decorative = 80
    }
    /// <summary>
    /// 定义由于字符呈现变化而更改的单个行中的字符宽度
    /// </summary>
    public enum FontPitch {
        Default = 0, //默认
        Fixed = 1, //固定字体，字符宽度不可变
        Variable = 2//可变字体，字符宽度可变化
    }
    /// <summary>
    /// 结果缓冲区名称内类型值的枚举
    /// </summary>
    public enum ResBufCode {
        /// <summary>
        /// The codes are not contiguous: Norm sits above all the others, and several numbers
        /// between 5000 and 5027 have no member.
        /// </summary>
        Norm = 5100,
        None = 5000,
        Real = 5001,
        Point2d = 5002,
        Short = 5003,
        Angle = 5004,
        String = 5005,
        ObjectId = 5006,
        PickSet = 5007,
        Orientation = 5008,
        Point3d = 5009,
        Long = 5010,
        Void = 5014,
        ListBegin = 5016,
        ListEnd = 5017,
        DottedPair = 5018,
        Nil = 5019,
        DXF0 = 5020,
        TAtom = 5021,
        Resbuf = 5023,
        Modeless = 5027
    }
}
