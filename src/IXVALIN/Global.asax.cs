/*
 * Registers the Web API routes declared by route attributes, once, when the application starts.
 */
using System.Web.Http;

namespace IXVALIN
{
    public class WebApiApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            GlobalConfiguration.Configure(config => config.MapHttpAttributeRoutes());
        }
    }
}
