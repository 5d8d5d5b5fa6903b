@echo off
net stop "draderelcore main"
net stop "draderelupdate main"
net stop "draderelwawi main"
net stop "draderelressources main"
net stop "draderelorder main"
net stop "draderelstock main"
net stop "dradereldeletion main"
taskkill /im Core.exe /f
taskkill /im UpdateService.exe /f
taskkill /im WawiService.exe /f
taskkill /im RessourcesService.exe /f
taskkill /im OrderService.exe /f
taskkill /im StockService.exe /f
taskkill /im DeletionService.exe /f
