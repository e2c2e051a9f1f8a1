#Application Win
*Action Navigation(Settings.Vehicle Status)
*FillRecord Vehicle Status
 Columns = Vehicle Status ID
 Values = S1
*FillRecord Vehicle Status
 Columns = Vehicle Status ID
 Values = S2
*HandleDialog
 Message = Vehicle Status - WINAPP
*SetActiveWindowSize 640x480
*ProcessRecord Vehicle Status
 Vehicle Status ID = S1
 Action = Delete
!Action Navigation(Main.Vehicle)
*HandleDialog
 Message = You are about to delete the selected record(s). Do you want to proceed?
 Respond = No
*CheckTable Vehicle Status
 Columns = Vehicle Status ID
 Row = S1
*Action Delete
*HandleDialog
 Respond = Yes
*ReopenApplication
*Action Navigation(Vehicle Status)
*CheckTable Vehicle Status
 Columns = Vehicle Status ID
 Row != S1
 Row = S2
