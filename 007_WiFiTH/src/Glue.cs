// 003_FieldUpdate's Config and combits are compiled into this program (see WiFiTH.csproj). They sit in
// namespace FieldUpdate and use globalclass and Properties.Resources: these lines join them to WiFi_TH's own.
global using FieldUpdate;
global using WiFi_TH;

namespace FieldUpdate.Properties
{
    class Resources : WiFi_TH.Properties.Resources { }
}
