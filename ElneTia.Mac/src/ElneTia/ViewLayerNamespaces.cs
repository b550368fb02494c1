// Namespaces the view controllers and regions import but use nothing from yet; declaring them keeps
// those usings valid. (OrderedDictionary, which the tab regions take from Client.Services.Collections,
// is the framework's own System.Collections.Generic.OrderedDictionary here.)
namespace ElneTia.Client.Services.Collections
{
}

namespace ElneTia.Client.Desktop.Events
{
}

namespace ElneTia.Core.Enums
{
}

namespace ElneTia.Core.Services
{
}

namespace ElneTia.RestClient
{
}

namespace ElneTia.SelfCheck
{
}

namespace ElneTia.Tablet
{
}

namespace ElneTia.Mac.Writers
{
}
