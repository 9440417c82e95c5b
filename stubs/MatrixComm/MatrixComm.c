/*
 * Stand-in for the cooler's USB device: a plain replacement for its native library MatrixComm.dll,
 * built as libMatrixComm.so, which Mono loads for [DllImport("MatrixComm.dll")].
 * The connected hardware is read, on every GetDevices and every call that answers with the
 * online-device buffer, from the text file named by MATRIXCOMM_DEVICES, one line each:
 * "unit N WIDTH HEIGHT" (channel N, 0-13) and
 * "screen I WIDTH HEIGHT UUIDHEX" (record I, 0-1). Without that file there is no device.
 * Every call appends one line to the file named by MATRIXCOMM_LOG: the function name, its numeric
 * arguments, and for each buffer its byte count and first 16 bytes in hex. The managed side passes
 * arrays without their length, so buffer sizes are those its callers use (115-byte online-device
 * buffer, 21-byte channel info, 11-byte LED mode block, 10-byte display and time/temperature
 * blocks, 100-byte screen buffer). Calls return 1 while the device is open, 0 otherwise. Every call
 * that takes the online-device buffer as returnData fills it after its own work, as
 * CheckOnlineDevice does.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define UNITS 14
#define SCREENS 2
#define INFO_SIZE 115
#define CHANNEL_INFO_SIZE 21

static int isOpen;
static uint8_t flowMode;
static uint8_t light[UNITS];
static uint32_t fanPercent[UNITS];
static int unitOnline[UNITS], unitWidth[UNITS], unitHeight[UNITS];
static unsigned screenWidth[SCREENS], screenHeight[SCREENS];
static uint32_t screenUuid[SCREENS];

static void logArg(char *line, uint32_t value)
{
    sprintf(line + strlen(line), " %u", value);
}

static void logBuf(char *line, const uint8_t *buf, uint32_t size)
{
    uint32_t i;
    sprintf(line + strlen(line), " %u:", buf ? size : 0);
    for (i = 0; buf && i < size && i < 16; i++)
        sprintf(line + strlen(line), "%02x", buf[i]);
}

static void logEnd(const char *line)
{
    const char *path = getenv("MATRIXCOMM_LOG");
    FILE *f = path ? fopen(path, "a") : NULL;
    if (f)
    {
        fprintf(f, "%s\n", line);
        fclose(f);
    }
}

/* Reads MATRIXCOMM_DEVICES into the unit and screen tables; 0 when it can't be read. */
static int readDevices(void)
{
    const char *path = getenv("MATRIXCOMM_DEVICES");
    FILE *f = path ? fopen(path, "r") : NULL;
    char text[128];
    unsigned n, w, h;
    if (!f)
        return 0;
    memset(unitOnline, 0, sizeof unitOnline);
    memset(screenWidth, 0, sizeof screenWidth);
    memset(screenHeight, 0, sizeof screenHeight);
    memset(screenUuid, 0, sizeof screenUuid);
    while (fgets(text, sizeof text, f))
    {
        char uuid[16];
        if (sscanf(text, "unit %u %u %u", &n, &w, &h) == 3 && n < UNITS)
        {
            unitOnline[n] = 1;
            unitWidth[n] = w;
            unitHeight[n] = h;
        }
        else if (sscanf(text, "screen %u %u %u %15s", &n, &w, &h, uuid) == 4 && n < SCREENS)
        {
            screenWidth[n] = w;
            screenHeight[n] = h;
            screenUuid[n] = (uint32_t)strtoul(uuid, NULL, 16);
        }
    }
    fclose(f);
    return 1;
}

uint32_t DeviceOpen(void)
{
    logEnd("DeviceOpen");
    isOpen = readDevices();
    return isOpen;
}

void DeviceClose(void)
{
    logEnd("DeviceClose");
    isOpen = 0;
}

/*
 * The device's answer to every call that takes returnData: the units from MATRIXCOMM_DEVICES, the
 * flow byte, each unit's light and fan speed. 0 when the device is closed or the file is gone.
 */
static uint32_t answer(uint8_t *returnData)
{
    int n, mask = 0;
    if (!isOpen || !(isOpen = readDevices()))
        return 0;
    memset(returnData, 0, INFO_SIZE);
    for (n = 0; n < UNITS; n++)
    {
        uint8_t *unit = returnData + 3 + 8 * n;
        uint32_t speed = fanPercent[n] * 20;
        if (!unitOnline[n])
            continue;
        mask |= 1 << n;
        unit[0] = light[n];
        unit[4] = (uint8_t)unitWidth[n];
        unit[5] = (uint8_t)unitHeight[n];
        unit[6] = (uint8_t)(speed >> 8);
        unit[7] = (uint8_t)speed;
    }
    returnData[0] = (uint8_t)(mask >> 8);
    returnData[1] = (uint8_t)mask;
    returnData[2] = flowMode;
    return 1;
}

uint32_t CheckOnlineDevice(uint8_t *returnData)
{
    char line[256] = "CheckOnlineDevice";
    logBuf(line, returnData, INFO_SIZE);
    logEnd(line);
    return answer(returnData);
}

uint32_t GetDevices(uint8_t *buffer)
{
    char line[256] = "GetDevices";
    int i;
    logBuf(line, buffer, 100);
    logEnd(line);
    if (!isOpen || !(isOpen = readDevices()))
        return 0;
    memset(buffer, 0, 100);
    for (i = 0; i < SCREENS; i++)
    {
        uint8_t *screen = buffer + 2 + 8 * i;
        screen[0] = (uint8_t)(screenWidth[i] >> 8);
        screen[1] = (uint8_t)screenWidth[i];
        screen[2] = (uint8_t)(screenHeight[i] >> 8);
        screen[3] = (uint8_t)screenHeight[i];
        screen[4] = (uint8_t)(screenUuid[i] >> 24);
        screen[5] = (uint8_t)(screenUuid[i] >> 16);
        screen[6] = (uint8_t)(screenUuid[i] >> 8);
        screen[7] = (uint8_t)screenUuid[i];
    }
    return 1;
}

/* The commands that only pass a channel mask or number and the online-device buffer. */
static uint32_t channelCommand(const char *name, uint32_t channels, uint8_t *returnData)
{
    char line[256];
    strcpy(line, name);
    logArg(line, channels);
    logBuf(line, returnData, INFO_SIZE);
    logEnd(line);
    return answer(returnData);
}

uint32_t SetDisplayRestart(uint32_t channels, uint8_t *returnData)
{
    return channelCommand("SetDisplayRestart", channels, returnData);
}

uint32_t SelectDevice(uint32_t channels, uint8_t *returnData)
{
    return channelCommand("SelectDevice", channels, returnData);
}

/* Channel info into the caller's 21-byte buffer: the answer's first three bytes (online mask and
 * flow byte), then the channel's eight unit bytes, the rest 0. */
uint32_t GetChannelInfo(uint32_t channelNumber, uint8_t *returnData)
{
    char line[256] = "GetChannelInfo";
    uint8_t info[INFO_SIZE];
    logArg(line, channelNumber);
    logBuf(line, returnData, CHANNEL_INFO_SIZE);
    logEnd(line);
    if (!answer(info))
        return 0;
    memset(returnData, 0, CHANNEL_INFO_SIZE);
    memcpy(returnData, info, 3);
    if (channelNumber < UNITS)
        memcpy(returnData + 3, info + 3 + 8 * channelNumber, 8);
    return 1;
}

uint32_t SetFanMode(uint32_t mode, uint8_t *returnData)
{
    return channelCommand("SetFanMode", mode, returnData);
}

uint32_t SetFlowMode(uint32_t mode, uint8_t *returnData)
{
    if (isOpen)
        flowMode = (uint8_t)mode;
    return channelCommand("SetFlowMode", mode, returnData);
}

uint32_t SetFanSpeed(uint32_t channels, uint32_t percent, uint8_t *returnData)
{
    char line[256] = "SetFanSpeed";
    int n;
    logArg(line, channels);
    logArg(line, percent);
    logBuf(line, returnData, INFO_SIZE);
    logEnd(line);
    for (n = 0; isOpen && n < UNITS; n++)
        if (channels >> n & 1)
            fanPercent[n] = percent;
    return answer(returnData);
}

uint32_t SetLedMode(uint32_t channels, uint8_t *ledModes, uint8_t *returnData)
{
    char line[256] = "SetLedMode";
    logArg(line, channels);
    logBuf(line, ledModes, 11);
    logBuf(line, returnData, INFO_SIZE);
    logEnd(line);
    return answer(returnData);
}

/* info starts with the light byte, which the unit then reports in its record. */
uint32_t SetDisplayInfo(uint32_t channels, uint8_t *info, uint8_t *returnData)
{
    char line[256] = "SetDisplayInfo";
    int n;
    logArg(line, channels);
    logBuf(line, info, 10);
    logBuf(line, returnData, INFO_SIZE);
    logEnd(line);
    for (n = 0; isOpen && info && n < UNITS; n++)
        if (channels >> n & 1)
            light[n] = info[0];
    return answer(returnData);
}

uint32_t SetTimeTempInfo(uint8_t *timeTempInfo, uint8_t *returnData)
{
    char line[256] = "SetTimeTempInfo";
    logBuf(line, timeTempInfo, 10);
    logBuf(line, returnData, INFO_SIZE);
    logEnd(line);
    return answer(returnData);
}

uint32_t DownloadResources(uint32_t channels, uint32_t width, uint32_t high, uint8_t *pResource, uint32_t byteSize)
{
    char line[256] = "DownloadResources";
    logArg(line, channels);
    logArg(line, width);
    logArg(line, high);
    logArg(line, byteSize);
    logBuf(line, pResource, byteSize);
    logEnd(line);
    return isOpen;
}

uint32_t DirPlayOneFrame(uint32_t index, uint8_t *frame, uint32_t size)
{
    char line[256] = "DirPlayOneFrame";
    logArg(line, index);
    logArg(line, size);
    logBuf(line, frame, size);
    logEnd(line);
    return isOpen;
}

/* 1 while the device is open, 0 otherwise, as every call. */
uint32_t GetErrorCode(void)
{
    logEnd("GetErrorCode");
    return isOpen;
}
