; Vehicle statuses are edited in their list: new rows, an edited row, selection, and a delete confirmed
; in its dialog; the statuses stay after the application is reopened.
#Application WINAPP
#Precondition Administrators
*Action Navigation(Settings.Vehicle Status)
*FillRecord Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Values = S1, Active
*FillRecord Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Values = S2, Repair
*FillRecord Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Values = S3, Sold
*EditRecord Vehicle Status
 IdentityColumns = Vehicle Status ID
 IdentityRow = S2
 Columns = Vehicle Status Name
 Values = In Repair
*CheckTable Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Row = S2, In Repair
; The Clear button of the name's editor in the focused row, the one just edited.
*ExecuteColumnEditorAction Vehicle Status
 Column = Vehicle Status Name
 Action = Clear
*CheckTable Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Row = S1, Active
 Row = S2, ''
 Row = S3, Sold
*SelectRecords Vehicle Status
 Columns = Vehicle Status ID
 Row = S1
 Row = S3
*UnselectRecords Vehicle Status
 Columns = Vehicle Status ID
 Row = S1
*CheckTableSelection Vehicle Status
 Columns = Vehicle Status ID
 Row != S1
 Row = S3
*ClearSelection Vehicle Status
*CheckTableSelection Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Row != S3, Sold
; The vehicle list is read-only: its cells can't be edited.
*Action Navigation(Main.Vehicle)
*Action New
*FillForm
 Vehicle ID = V1
*Action Save
*Action Close
!EditRecord Vehicle
 IdentityColumns = Vehicle ID
 IdentityRow = V1
 Columns = Vehicle ID
 Values = V2
*ExecuteTableAction Vehicle
 Vehicle ID = V1
 Navigation = Settings, Vehicle Status
*ProcessRecord Vehicle Status
 Vehicle Status ID = S2
 Action = Delete
*ActionVisible Yes
!ActionVisible Save
*HandleDialog
 Message = You are about to delete the selected record(s). Do you want to proceed?
 Respond = No
*CheckTable Vehicle Status
 Columns = Vehicle Status ID
 Row = S2
*Action Delete
*HandleDialog
 Message = You are about to delete the selected record(s). Do you want to proceed?
 Respond = Yes
*Sleep 100
*ReopenApplication
*Action Navigation(Vehicle Status)
*CheckTable Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Row = S1, Active
 Row != S2, ''
 Row = S3, Sold
