/*
 * Implements IGSService, which Brick commands receive by injection; the class declares no members.
 */
using com.bribevex.Common;
using com.bribevex.ChannelSDK;
using com.bribevex.ChannelSDK.Google;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace com.bribevex.Context.Game
{
    public class GSService : IGSService
    {
    }
}
