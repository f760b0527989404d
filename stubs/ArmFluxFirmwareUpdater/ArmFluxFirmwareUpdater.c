/*
 * Plain native stand-in for the meter maker's ArmFluxFirmwareUpdater.dll (its firmware update dialog), for running
 * under Mono off Windows (mapped with <dllmap> in LordeNo.DataProvider.dll.config). It has no dialog: every entry
 * returns at once, so no dialog is shown and no firmware is written. The settings text passed in is not read.
 */

void ArmFlx_FirmwareUpdate_ShowDlg(void)
{
}

void ArmFlx_FirmwareUpdate_LoadFromIni(const void *iniFileName)
{
    (void)iniFileName;
}

void ArmFlx_FirmwareUpdate_AutoSaveToIni_Disable(void)
{
}

void ArmFlx_FirmwareUpdate_ShowDlgWithIniCharParam(const void *iniContent)
{
    (void)iniContent;
}
