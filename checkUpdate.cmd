@echo off
echo ===============================
echo 1. Restart all services
echo ===============================
call "/work/main/restartServices.cmd"
echo ===============================
echo 2. Check for unicorn 2 updates
echo ===============================
call "/work/main/Updater.exe"
