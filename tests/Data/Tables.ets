#Application Win
*Action Navigation(Settings.Vehicle Status)
*CheckTable Vehicle Status
*FillRecord Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Values = S1, Active
*FillRecord Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Values = S2, Sold
*EditRecord Vehicle Status
 IdentityColumns = Vehicle Status ID
 IdentityRow = S1
 Columns = Vehicle Status Name
 Values = Idle
*SelectRecords Vehicle Status
 Columns = Vehicle Status ID
 Row = S2
*UnselectRecords Vehicle Status
 Columns = Vehicle Status ID
 Row = S1
*CheckTableSelection Vehicle Status
 Columns = Vehicle Status ID
 Row != S1
 Row = S2
*ClearSelection Vehicle Status
*CheckTableSelection Vehicle Status
 Columns = Vehicle Status ID
 Row != S2
*ExecuteColumnEditorAction Vehicle Status
 Column = Vehicle Status Name
 Action = Clear
*CheckTable Vehicle Status
 Columns = Vehicle Status ID, Vehicle Status Name
 Row[1] = S1, ''
 Row[2] = S2, Sold
*ExecuteTableAction Vehicle Status
 Vehicle Status ID = S2
 Navigation = Main, Vehicle
*Action New
*FillForm
 Vehicle ID = V1
 Vehicle Status = Sold
*Action Save
*Action Close
!FillRecord Vehicle
 Columns = Vehicle ID
 Values = V2
*ProcessRecord Vehicle
 Vehicle ID = V1
*CheckFieldValues
 Vehicle Status = Sold
*CheckTable Odometers
