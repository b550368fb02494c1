// Namespaces the data layer's repositories import but use nothing from yet; the code that fills them
// (sync messages, entity serializers, core interfaces, the client services folder) comes with later work.
// Declaring them keeps those usings valid.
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
