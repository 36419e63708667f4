namespace EvdaRen.PrjSystem
{
    /// <summary>
    /// 当前项目切换时向控件传递项目名
    /// </summary>
    /// <param name="prjName">项目名</param>
    public delegate void ProjectCurrentChanged(string prjName);
}
