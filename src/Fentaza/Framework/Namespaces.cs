// Namespaces that SDK files import with nothing of theirs used; declared so the imports resolve.
namespace Fentaza.Framework.Internal { }
namespace Fentaza.Framework.Utilities { }
namespace Fentaza.Framework.MiniJSON { }
namespace Core.Utilities { }
namespace playerio { }
namespace SecureMe { }
