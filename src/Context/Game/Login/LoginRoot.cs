using common.Log;
using DataPacker.Common;
using DataPacker;
using com.bribevex.Context.Game.Login;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Common.Manager;

namespace com.bribevex.Context.Game.Login
{
    public class LoginRoot : ContextRoot<LoginRoot,LoginContext>
    {
	    private void Awake()
	    {
	        Context = new LoginContext(this);
	    }
    }
}
