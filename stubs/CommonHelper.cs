// Stand-in for the platform's CoreFrameWork.CommonHelper, which is not here.
namespace SuperMap.RealEstate.CoreFrameWork
{
    public static class CommonHelper
    {
        public static string GetTabChar(int count)
        {
            return new string('\t', count);
        }
    }
}
