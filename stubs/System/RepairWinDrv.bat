#!/bin/sh
# Stand-in for the repair batch (RepairWinDrv.bat): records in the working folder that it ran.
echo ran > RepairWinDrv.ran
