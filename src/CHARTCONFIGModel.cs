/*
 * Carries one chart config row; CHARTCONFIG_PID holds a parent entry's CHARTCONFIG_ID, so entries
 * can nest, and every column may be null.
 */
namespace SuperMap.RealEstate.FrameWork.Platform.Model
{
    /// <summary>
    /// A row of PLATFORM_FRAMEWORK.T_CHARTCONFIG.
    /// </summary>
    public class CHARTCONFIGModel
    {
        public int? CHARTCONFIG_ID { get; set; }

        public int? CHARTCONFIG_PID { get; set; }

        public string CHARTCONFIG_NAME { get; set; }

        public string CHARTCONFIG_VALUE { get; set; }

        public string CHARTCONFIG_SUBVALUE { get; set; }
    }
}
