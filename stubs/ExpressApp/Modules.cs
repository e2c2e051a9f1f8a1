// Stand-in for the framework's modules that WINAPP's Windows Forms module requires (CloneObject, ConditionalAppearance,
// FileAttachments, HtmlPropertyEditor, PivotChart, Printing, Reports, Scheduler, ScriptRecorder, TreeListEditors,
// Validation, ViewVariants): each an empty module, so the application loads them as required.
namespace DevExpress.ExpressApp.CloneObject {
    /// <summary>
    /// This and every module below is empty here and adds no controllers, editors or business
    /// classes, unlike the real modules, which add their features when loaded.
    /// </summary>
    public sealed class CloneObjectModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.ConditionalAppearance {
    public sealed class ConditionalAppearanceModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.FileAttachments.Win {
    public sealed class FileAttachmentsWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.HtmlPropertyEditor.Win {
    public sealed class HtmlPropertyEditorWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.PivotChart.Win {
    public sealed class PivotChartWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.Printing.Win {
    public sealed class PrintingWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.Reports.Win {
    public sealed class ReportsWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.Scheduler.Win {
    public sealed class SchedulerWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.ScriptRecorder.Win {
    public sealed class ScriptRecorderWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.TreeListEditors.Win {
    public sealed class TreeListEditorsWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.Validation {
    public sealed class ValidationModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.Validation.Win {
    public sealed class ValidationWindowsFormsModule : ModuleBase {
    }
}
namespace DevExpress.ExpressApp.ViewVariantsModule {
    public sealed class ViewVariantsModule : ModuleBase {
    }
}
