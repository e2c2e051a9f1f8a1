/*
 * Declares four enums. Each member carries an ImageName attribute that names the icon XAF shows
 * beside that value in editors and lists.
 */
namespace WINAPP.Module {
    using DevExpress.ExpressApp;
    using DevExpress.ExpressApp.DC;
    using DevExpress.Xpo;
    using DevExpress.Data.Filtering;
    using DevExpress.Persistent.Base;
    using DevExpress.Xpo.DB;
    
    
    /// <summary>
    /// XPO stores an enum as its underlying integer by default, so NA is 0, Male 1 and Female 2.
    /// Inserting or reordering members would change what existing stored numbers mean.
    /// </summary>
    public enum SexEnum {
        
        [ImageName("BO_MyDetails")]
        NA,

        [ImageName("Male")]
        Male,

        [ImageName("Female")]
        Female,
    }
    /// <summary>
    /// The names are used as they stand. Values run from InProgress 0 to ClosedButNotResolved 2.
    /// </summary>
    public enum IssuseStatusEnum {
        
        [ImageName("State_Task_InProgress")]
        InProgress,

        [ImageName("State_Task_Completed")]
        Resolved,

        [ImageName("State_Task_Deferred")]
        ClosedButNotResolved,
    }
    
    /// <summary>
    /// Normal is the first member, so it is the value 0 and the default for an unset field.
    /// </summary>
    public enum PriorityEnum {
        
        [ImageName("State_Priority_Normal")]
        Normal,

        [ImageName("State_Priority_Low")]
        Low,

        [ImageName("State_Priority_High")]
        High,

        [ImageName("BO_Attention")]
        Emergency,
    }
    
    /// <summary>
    /// NotStart is 0 and therefore the default. The other members follow in order up to
    /// WaitingForSomeoneElse 4.
    /// </summary>
    public enum StatusEnum {
        
        [ImageName("State_Task_NotStarted")]
        NotStart,
        
        [ImageName("State_Task_InProgress")]
        InProgress,
        
        [ImageName("State_Task_Completed")]
        Completed,
        
        [ImageName("State_Task_Deferred")]
        Deferred,
        
        [ImageName("State_Task_WaitingForSomeoneElse")]
        WaitingForSomeoneElse,
    }
}
