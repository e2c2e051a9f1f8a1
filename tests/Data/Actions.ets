#Application Win
!ActionVisible Save
*Action Navigation(Vehicle)
*CheckActionValue Navigation(Vehicle)
*ActionAvailable Import Data
*CheckActionsHint
 Support = MelnoVel Support
!Action Navigation(Main.Bus)
!Action New(Bus)
*Action New
*ActionAvailable Close
!ActionAvailable Import Data
*Action Close
!ActionVisible Close
