// Namespaces that files import but nothing defines; the game uses nothing from them.
namespace Data { }
namespace TilesUtils { }
namespace UserData { }
namespace TalesMap.Core { }
namespace Assets.Scripts.Core { }
