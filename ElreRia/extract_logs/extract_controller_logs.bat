@echo off
rem Exports the controller's logs and its settings backups as one zip on the Desktop.
rem They are copied first, as the running controller keeps its log file open.
setlocal
set "DATA=%APPDATA%\Lormeza\mResController"
set "STAGE=%TEMP%\mResController_Logs"
if exist "%STAGE%" rmdir /s /q "%STAGE%"
xcopy "%DATA%\Logs" "%STAGE%\Logs\" /e /i /q /y >nul
xcopy "%DATA%\Settings" "%STAGE%\Settings\" /e /i /q /y >nul
powershell -NoProfile -ExecutionPolicy Bypass -Command "Compress-Archive -Path '%STAGE%\*' -DestinationPath ([Environment]::GetFolderPath('Desktop') + '\mResController_Logs_' + (Get-Date -Format 'yyyyMMdd_HHmmss') + '.zip')"
rmdir /s /q "%STAGE%"
