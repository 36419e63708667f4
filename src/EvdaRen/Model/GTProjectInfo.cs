namespace EvdaRen.Model
{
    /// <summary>
    /// 共享工程信息
    /// </summary>
    public class GTProjectInfo
    {
        /// <summary>
        /// 工程名称
        /// </summary>
        public string PrjName { get; set; }

        /// <summary>
        /// 工程路径
        /// </summary>
        public string PrjPath { get; set; }

        /// <summary>
        /// 工程英文名（路径的文件夹名）
        /// </summary>
        public string PrjEngName { get; set; }

        /// <summary>
        /// 工程所在的上级文件夹
        /// </summary>
        public string PrjFolder { get; set; }
    }
}
