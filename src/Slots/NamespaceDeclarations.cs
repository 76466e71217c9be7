// Namespaces that the parts import (in a using directive) and that no file declares: the importing file
// (Slot270BookPopupController) uses no type of them. Each is declared here, empty, so the imports resolve.
namespace Slots.V1 { }
namespace Slots.V3 { }
namespace Slots.V3.Builder { }
namespace Slots.V3.Common.ContentView { }
namespace Slots.V3.Utils { }
namespace Slots.V3.Widgets.ProgressBar { }
namespace Slots.V3.Widgets.Text { }
