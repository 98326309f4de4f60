/*
 * Scene component that creates the login context in Awake and passes itself as the context's view.
 */
using DataPacker;
using com.bribevex.Context.Game.Login;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;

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
