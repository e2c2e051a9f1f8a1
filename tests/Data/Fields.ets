#Application Plain
*Action Navigation(Main.Vehicle)
*Action New
*FieldVisible Vehicle Name
!FieldVisible Maintenances
*FillForm
 Vehicle ID = V1
 Vehicle Name = Truck
 Premium Amount = 99.5
 Due Date = 2011-04-02
*ExecuteEditorAction Vehicle Name(Clear)
!ExecuteEditorAction Vehicle ID(Open)
!FillForm
 Last Update User = me
!FillForm
 Due Date = someday
!FillForm
 Vehicle Status = Sold
*CheckFieldValues
 Vehicle ID = V1
 Vehicle Name = ''
 Premium Amount = 99.5
 Due Date = 02-Apr-2011
 Last Odometer Date = ''
