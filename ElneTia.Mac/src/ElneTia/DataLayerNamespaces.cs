// Namespaces the data layer's repositories import but use nothing from (sync messages, entity
// serializers, core interfaces, the client services folder); declaring them keeps those usings valid.
namespace ElneTia.Client.Data.Message
{
}

namespace ElneTia.Client.Domain.Serializer
{
}

namespace ElneTia.Client.Services
{
}

namespace ElneTia.Core.Interfaces
{
}

namespace ElneTia.Interfaces.Core
{
}
