; Logs on as administrator (config.xml), creates a vehicle and reads it back in its form and in the list,
; first with WINAPP.Module alone on the plain application, then on the Windows Forms one.
#Application WINAPP.Module
#Application WINAPP
#Timeout 5
*CheckActionValue Navigation()
*Action Navigation(Main.Vehicle)
*CheckActionValue Navigation(Vehicle)
*CheckTable Vehicle
*ActionAvailable New
!ActionVisible Save
*Action New
*FieldVisible Vehicle ID
!FieldVisible Odometers
*FillForm
 Vehicle ID = V1
 Vehicle Name = Truck
 VIN = 1FTFW1E
 Premium Amount = 1200.5
 Renewal Date = 2011-03-15
 Description = bought used
; Not a number, and a derived value: both fail.
!FillForm
 Premium Amount = a lot
!FillForm
 Last Odometer = 10
*ExecuteEditorAction Description(Clear)
*Action Save
*CheckFieldValues
 Vehicle Name = Truck
 Premium Amount = 1200.5
 Renewal Date = 15-Mar-2011
 Description = ''
 Last Odometer = 0
 Total Maintenance Fee = 0
 Last Update User = administrator
*Action Close
*CheckTable Vehicle
 Columns = Vehicle ID, Vehicle Name, VIN
 Row = V1, Truck, 1FTFW1E
*SetActiveWindowSize 800x600
*HandleDialog
 Message = Vehicle - WINAPP
