/*
 * Stand-in for the reader's native library and the reader behind it: the reader-management calls
 * of the public network, wireless, serial, cloud and licensing classes. Those classes are never
 * handed a reader handle in this library, so they arrive with handle 0 and get the answer every
 * unknown handle gets. A handle of a simulated reader gets "not supported": the simulated reader
 * has no management interface (network, Bluetooth, Wi-Fi, serial port, cloud, data output).
 * Licences are always refused: the simulated reader has none and none can be acquired.
 */
#include <string.h>
#include "rfidapi32pc.h"

static RFID_STATUS no_management(HANDLE_T h, const char *what)
{
    Reader *rd = reader_get(h);
    if (!rd)
        return RFID_API_INVALID_HANDLE;
    pthread_mutex_lock(&rd->lock);
    RFID_STATUS rc = fail(rd, RFID_READER_FUNCTION_UNSUPPORTED, "the simulated reader has no %s management", what);
    pthread_mutex_unlock(&rd->lock);
    reader_put(rd);
    return rc;
}

static RFID_STATUS licence_refused(HANDLE_T h)
{
    Reader *rd = reader_get(h);
    if (!rd)
        return RFID_API_INVALID_HANDLE;
    pthread_mutex_lock(&rd->lock);
    RFID_STATUS rc = fail(rd, RFID_RM_COMMAND_FAILED, "licence refused: no licence exists for this reader");
    pthread_mutex_unlock(&rd->lock);
    reader_put(rd);
    return rc;
}

/* network, Bluetooth, DHCP */
API RFID_STATUS RFID_GetNetworkInterfaceSettings(HANDLE_T h, void *config) { (void)config; return no_management(h,
                                                 "network"); }
API RFID_STATUS RFID_SetNetworkInterfaceSettings(HANDLE_T h, void *config) { (void)config; return no_management(h,
                                                 "network"); }
API RFID_STATUS RFID_SetDHCPConfig(HANDLE_T h, void *config) { (void)config; return no_management(h, "network"); }
API RFID_STATUS RFID_GetBTConfig(HANDLE_T h, void *config) { (void)config; return no_management(h, "Bluetooth"); }
API RFID_STATUS RFID_SetBTConfig(HANDLE_T h, void *config) { (void)config; return no_management(h, "Bluetooth"); }

/* Wi-Fi */
API RFID_STATUS RFID_GetWirelessList(HANDLE_T h, void *result) { (void)result; return no_management(h, "Wi-Fi"); }
API RFID_STATUS RFID_GetWirelessProperties(HANDLE_T h, void *status) { (void)status; return no_management(h,
                                           "Wi-Fi"); }
API RFID_STATUS RFID_GetWirelessConfigParameters(HANDLE_T h, void *config) { (void)config; return no_management(h,
                                                 "Wi-Fi"); }
API RFID_STATUS RFID_SetWirelessNetwork(HANDLE_T h, void *config) { (void)config; return no_management(h, "Wi-Fi"); }
API RFID_STATUS RFID_DisconnectWireless(HANDLE_T h) { return no_management(h, "Wi-Fi"); }

/* serial port */
API RFID_STATUS RFID_GetSerialConfig(HANDLE_T h, void *config,
                                     int32_t queryDefault) { (void)config; (void)queryDefault; return no_management(h, "serial port"); }
API RFID_STATUS RFID_SetSerialConfig(HANDLE_T h, void *config) { (void)config; return no_management(h,
                                     "serial port"); }

/* data output */
API RFID_STATUS RFID_GetFXConnectConfig(HANDLE_T h, void *output,
                                        void *power) { (void)output; (void)power; return no_management(h,
                                        "data output"); }
API RFID_STATUS RFID_SetFXConnectConfig(HANDLE_T h, void *output) { (void)output; return no_management(h,
                                        "data output"); }

/* cloud */
API RFID_STATUS RFID_EnrollToCloud(HANDLE_T h, int32_t useDefault,
                                   const char *config) { (void)useDefault; (void)config; return no_management(h,
                                   "cloud"); }
API RFID_STATUS RFID_DisEnrollFromCloud(HANDLE_T h, const char *config) { (void)config; return no_management(h,
                                        "cloud"); }
API RFID_STATUS RFID_IsEnrolledToCloud(HANDLE_T h, int32_t *enrolled) { (void)enrolled; return no_management(h,
                                       "cloud"); }
API RFID_STATUS RFID_ConnectToCloud(HANDLE_T h) { return no_management(h, "cloud"); }
API RFID_STATUS RFID_IsConnectedToCloud(HANDLE_T h, int32_t *connected) { (void)connected; return no_management(h,
                                        "cloud"); }
API RFID_STATUS RFID_DisconnectFromCloud(HANDLE_T h) { return no_management(h, "cloud"); }

/* licences */
API RFID_STATUS RFID_AcquireLicenseOnLine(HANDLE_T h, const char *serverUrl, const char *activationId, int32_t commit)
{
    (void)serverUrl; (void)activationId; (void)commit;
    return licence_refused(h);
}

API RFID_STATUS RFID_AcquireLicenseOffLine(HANDLE_T h, const char *licenseFile, int32_t commit)
{
    (void)licenseFile; (void)commit;
    return licence_refused(h);
}

API RFID_STATUS RFID_ReturnLicense(HANDLE_T h, const char *serverUrl, const char *activationId)
{
    (void)serverUrl; (void)activationId;
    return licence_refused(h);
}

/* AvailableLicenses: the count, then the list; the simulated reader holds no licence */
API RFID_STATUS RFID_GetAvailableLicenses(HANDLE_T h, void *licenses)
{
    struct { uint32_t numMaxLicense; void *LicenseListData; } *l = licenses;
    if (!l)
        return RFID_API_PARAM_ERROR;
    Reader *rd = reader_get(h);
    if (!rd)
        return RFID_API_INVALID_HANDLE;
    reader_put(rd);
    l->numMaxLicense = 0;
    l->LicenseListData = NULL;
    return RFID_API_SUCCESS;
}
