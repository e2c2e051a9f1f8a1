; Drops the Access test database file and restores it from its backup (config.xml's TestDatabases) before
; the run. The Windows Forms module's actions; a vehicle's category lookup offers the categories of its
; main category only, and a new main category clears a category that no longer belongs.
#DropDB WINAPP
#DBToRestore WINAPP
#Application WINAPP
#Precondition WINAPP.Module.Win
*Action Navigation(Settings.Main Category)
*ActionAvailable Import Data
*CheckActionsHint
 Import Data = Import Data from Excel
 Support = MelnoVel Support
*FillRecord Main Category
 Columns = Main Category ID, Main Category Name
 Values = M1, Trucks
*FillRecord Main Category
 Columns = Main Category ID, Main Category Name
 Values = M2, Cars
*Action Navigation(Settings.Category)
*FillRecord Category
 Columns = Category ID, Category Name, Main Category
 Values = C1, Pickups, Trucks
*FillRecord Category
 Columns = Category ID, Category Name, Main Category
 Values = C2, Sedans, Cars
*CheckTable Category
 Columns = Category ID, Main Category
 Row = C1, Trucks
 Row = C2, Cars
*Action Navigation(Main.Vehicle)
*Action New
*FillForm
 Vehicle ID = V1
 Main Category = Trucks
!FillForm
 Category = Sedans
*FillForm
 Category = Pickups
*CheckFieldValues
 Category = Pickups
*FillForm
 Main Category = Cars
*CheckFieldValues
 Category = ''
*Action Save
*Action Navigation(Settings.Main Category)
*ProcessRecord Main Category
 Main Category ID = M2
*CheckTable Categorys
 Columns = Category Name
 Row = Sedans
