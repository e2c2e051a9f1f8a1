; Odometer readings and maintenances of a vehicle, chosen by its name, give the vehicle's derived values.
#Application WINAPP
*Action Navigation(Main.Vehicle)
*Action New
*FillForm
 Vehicle ID = V1
 Vehicle Name = Truck
*Action Save
*Action Navigation(Others.Odometer)
*Action New
*FillForm
 Name = R1
 Vehicle = Truck
 Odometer Date = 2011-03-01
 Odometer Value = 1200
*Action Save
*Action New
*FillForm
 Name = R2
 Vehicle = Truck
 Odometer Date = 2011-03-03
 Odometer Value = 1850
*Action Save
*Action New
!FillForm
 Vehicle = Bus
*FillForm
 Name = R3
 Vehicle = Truck
 Odometer Date = 2011-03-02
 Odometer Value = 1500
*Action Save
*Action Navigation(Maintenance)
*Action New
*FillForm
 Maintenance Name = Oil
 Vehicle = Truck
 Maintenance Fee = 120.5
*Action Save
*Action New
*FillForm
 Maintenance Name = Tires
 Vehicle = Truck
 Maintenance Fee = 79.5
*Action Save
*Action Close
*CheckTable Maintenance
 Columns = Maintenance Name, Vehicle, Maintenance Fee
 Row = Oil, Truck, 120.5
 Row = Tires, Truck, 79.5
*Action Navigation(Main.Vehicle)
*ProcessRecord Vehicle
 Vehicle ID = V1
*CheckFieldValues
 Last Odometer = 1850
 Last Odometer Date = 03/03/2011
 Total Maintenance Fee = 200
*CheckTable Odometers
 Columns = Name, Odometer Date, Odometer Value
 Row = R2, 03-Mar-2011, 1850
 Row = R1, 01-Mar-2011, 1200
 Row != R4, 01-Mar-2011, 1200
*CheckTable Maintenances
 Columns = Maintenance Name, Maintenance Fee
 Row[2] = Tires, 79.5
