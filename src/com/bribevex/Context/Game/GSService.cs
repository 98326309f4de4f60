using com.bribevex.common;
using com.bribevex.common.analysis;
using com.bribevex.AnalysisSDK;
using com.bribevex.Analysis.GG;
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.ChannelSDK.Google;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using com.bribevex.Common.Analysis;
using UnityEngine;

namespace com.bribevex.Context.Game
{
    public class GSService : IGSService
    {
    }
}
