using SuperMap.RealEstate.FrameWork.Platform.Model;
using System.Collections.Generic;

namespace SuperMap.RealEstate.FrameWork.Platform.Business.Models
{
    /// <summary>
    /// A chart's settings: its interface, the parameters it is called with and its config entries.
    /// </summary>
    public class ChartSettingModel
    {
        public string InterfaceId { get; set; }

        public List<ParamsDataModel> ParamsDataList { get; } = new List<ParamsDataModel>();

        public List<CHARTCONFIGModel> ChartConfigList { get; } = new List<CHARTCONFIGModel>();
    }

    /// <summary>
    /// One parameter of the chart's interface: its name, TypeScript type and comment.
    /// </summary>
    public class ParamsDataModel
    {
        public string ChartParams { get; set; }

        public string DataFormat { get; set; }

        public string ParamsComment { get; set; }
    }
}
