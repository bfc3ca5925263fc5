// Namespaces that the generated files name in their using lines; nothing in them is used.
namespace LZMA
{
}

namespace OriEngine
{
}

namespace Dravonix.Configuration
{
}
