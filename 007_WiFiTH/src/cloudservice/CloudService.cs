using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WiFi_TH.cloudservice
{
    /// <summary>
    /// Client of the cloud web service (&lt;cloudUrl&gt;/cloudservice.asmx), as a web reference
    /// generates it; only the call the program makes.
    /// </summary>
    [WebServiceBinding(Name = "CloudServiceSoap", Namespace = "http://tempuri.org/")]
    [DesignerCategory("code")]
    public class CloudService : SoapHttpClientProtocol
    {
        /// <summary>The id of the sensor with this MAC in the account, or 0 when it has none.</summary>
        [SoapDocumentMethod("http://tempuri.org/GetSensor", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public int GetSensor(string key, string mac, int accountid)
        {
            object[] results = this.Invoke("GetSensor", new object[] { key, mac, accountid });
            return (int)results[0];
        }
    }
}
