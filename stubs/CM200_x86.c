/* Stand-in for the CM200_x86.dll board driver and the boards behind it: not the real driver.
 * It simulates three boards (a CM200 at switch 0 with 2 CAN ports, a DNM200 at switch 1 and a
 * CPM200 at switch 2 with 1 port each) whose enabled ports share one CAN bus, so that each export
 * computes its result from its input. Plain C, no threads, state in static arrays; built by
 * CM200_x86.targets into CM200_x86.dll.so. Codes are those of src/CM200.cs. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

enum {
    ERR_NO_ERR = 0, ERR_BOARD_ALREADY_ACTIVE_ERROR = 5, ERR_BOARD_UNACTIVE_ERROR = 6,
    ERR_BOARD_NUMBER_ERROR = 7, ERR_PORT_NUMBER_ERROR = 8, ERR_DPRAM_ADDR_OVER_RANGE = 9,
    ERR_FIRMWARE_MODE_ERROR = 10, ERR_SIZE_OF_NAME_OVER_RANGE = 11, ERR_SIZE_OF_DATA_OVER_RANGE = 12,
    ERR_SYS_CAN_CONFIG_ERROR = 0x109, ERR_SYS_SET_CYCLIC_MSG_ERROR = 0x10A,
    ERR_SYS_SET_DEBUG_MSG_ERROR = 0x10B, ERR_SYS_SOFTBUFF_IS_EMPTY = 0x10C,
    ERR_SYS_USERISR_ALREADY_INSTALL = 0x10E, ERR_SYS_NO_DPRAM_COMMDAND = 0x10F,
    ERR_SYS_SET_FW_INFO_ERROR = 0x112, ERR_SYS_NO_FW_EXIST_ERROR = 0x113,
    ERR_SYS_SIZE_OF_DATA_OVER_RANGE = 0x114
};

#define BOARDS 3
#define MAX_PORTS 2
#define RX_FRAMES 64
#define CYCLIC_MSGS 16
#define DPRAM_SIZE 16384
#define CMD_SIZE 256
#define IMAGE_SIZE (256 * 1024)
#define DLL_VERSION 0x0100
#define BOOT_LOADER_VERSION 0x0100

typedef struct { uint8_t mode, rtr, len, data[8]; uint32_t id; uint64_t time; } Frame;
typedef struct { Frame frame; uint32_t period, times, sent; int used, enabled; uint64_t due; } Cyclic;
typedef struct {
    uint32_t baud, sample, arbit, mask; uint8_t filter;
    int on_bus, tx_timeout, rx_head, rx_count;
    Frame rx[RX_FRAMES];
    Cyclic cyclic[CYCLIC_MSGS];
} Port;
typedef struct {
    int active, debug, download_mode, user_running, has_fw, reply_ready;
    int64_t epoch_us; /* the board clock reads now_us() - epoch_us */
    Port port[MAX_PORTS];
    uint8_t dpram[DPRAM_SIZE], reply[CMD_SIZE], intt_type;
    uint16_t reply_len;
    void (*isr)(void);
    uint32_t image_len, fw_size;
    char fw_name[32];
    int16_t fw_year;
    uint8_t fw_month, fw_day, fw_hour, fw_minute, fw_second;
} Board;

enum { KIND_CM200, KIND_DNM200, KIND_CPM200 };
/* kind, ports, then VID, DID, SVID, SDID, SAuxID and IRQ; the index is the switch number */
static const struct { uint8_t kind, ports; uint32_t inf[6]; } table[BOARDS] = {
    { KIND_CM200, 2, { 0x10B5, 0x9030, 0x4348, 0x0200, 0x0001, 10 } },
    { KIND_DNM200, 1, { 0x10B5, 0x9030, 0x4348, 0x0201, 0x0001, 11 } },
    { KIND_CPM200, 1, { 0x10B5, 0x9030, 0x4348, 0x0202, 0x0001, 5 } },
};
static Board boards[BOARDS];

static int64_t clock_us(clockid_t id) {
    struct timespec t; clock_gettime(id, &t);
    return (int64_t)t.tv_sec * 1000000 + t.tv_nsec / 1000;
}
static int64_t now_us(void) { return clock_us(CLOCK_MONOTONIC); }
static void tick(void);

/* Every export starts with one of these: cyclic frames fall due, then board, activity and port checks. */
#define KNOWN(bn) tick(); if ((bn) >= BOARDS) return ERR_BOARD_NUMBER_ERROR; Board *b = &boards[bn];
#define ACTIVE(bn) KNOWN(bn) if (!b->active) return ERR_BOARD_UNACTIVE_ERROR;
#define PORT(bn, pn) ACTIVE(bn) if ((pn) >= table[bn].ports) return ERR_PORT_NUMBER_ERROR; Port *p = &b->port[pn];

static void can_reset(Port *p) { p->tx_timeout = p->rx_head = p->rx_count = 0; }
static void can_init(Port *p) {
    p->baud = 500000; p->sample = 75; p->filter = 0; p->arbit = p->mask = 0; p->on_bus = 0;
    can_reset(p);
}
static void hardware_reset(Board *b) {
    for (int i = 0; i < MAX_PORTS; i++) { memset(b->port[i].cyclic, 0, sizeof b->port[i].cyclic); can_init(&b->port[i]); }
    memset(b->dpram, 0, DPRAM_SIZE);
    b->epoch_us = now_us(); b->user_running = b->reply_ready = 0; b->intt_type = 0;
}
static void debug_line(int bn, int pn, const char *dir, const Frame *f) {
    if (!boards[bn].debug) return;
    fprintf(stderr, "CM200 board %d port %d %s id 0x%X len %d:", bn, pn, dir, (unsigned)f->id, f->len);
    for (int i = 0; i < f->len; i++) fprintf(stderr, " %02X", f->data[i]);
    fprintf(stderr, "\n");
}

/* Puts a frame on the shared bus: every other enabled port of an active board acknowledges it and
   keeps it when its filter accepts it; with nobody to acknowledge, the sender's tx timeout is set. */
static void transmit(int bn, int pn, const Frame *f) {
    int acked = 0;
    debug_line(bn, pn, "tx", f);
    for (int ob = 0; ob < BOARDS && boards[bn].port[pn].on_bus; ob++)
        for (int op = 0; op < table[ob].ports && boards[ob].active; op++) {
            Port *q = &boards[ob].port[op];
            if ((ob == bn && op == pn) || !q->on_bus) continue;
            acked = 1;
            if ((q->filter == 1 && (f->id & q->mask) != (q->arbit & q->mask)) || q->rx_count == RX_FRAMES) continue;
            Frame *r = &q->rx[(q->rx_head + q->rx_count++) % RX_FRAMES];
            *r = *f;
            r->time = (uint64_t)(now_us() - boards[ob].epoch_us);
            debug_line(ob, op, "rx", r);
        }
    if (!acked) boards[bn].port[pn].tx_timeout = 1;
}

/* Sends the cyclic frames that have fallen due since the last call of any export. */
static void tick(void) {
    uint64_t now_ms = (uint64_t)now_us() / 1000;
    for (int bn = 0; bn < BOARDS; bn++)
        for (int pn = 0; pn < table[bn].ports && boards[bn].active; pn++)
            for (int k = 0; k < CYCLIC_MSGS; k++) {
                Cyclic *c = &boards[bn].port[pn].cyclic[k];
                for (; c->enabled && c->sent < c->times && c->due <= now_ms; c->sent++, c->due += c->period)
                    transmit(bn, pn, &c->frame);
            }
}

static int16_t make_frame(Frame *f, uint8_t mode, uint32_t id, uint8_t rtr, uint8_t len, const uint8_t *data) {
    if (len > 8) return ERR_SIZE_OF_DATA_OVER_RANGE;
    memset(f, 0, sizeof *f);
    f->mode = mode; f->id = id; f->rtr = rtr; f->len = len;
    if (len) memcpy(f->data, data, len);
    return ERR_NO_ERR;
}

/* Find boards */
uint16_t CM200_GetDllVersion(void) { tick(); return DLL_VERSION; }

int16_t CM200_GetBoardInf(uint8_t bn, uint32_t *vid, uint32_t *did, uint32_t *svid, uint32_t *sdid, uint32_t *saux, uint32_t *irq) {
    KNOWN(bn) (void)b;
    const uint32_t *i = table[bn].inf;
    *vid = i[0]; *did = i[1]; *svid = i[2]; *sdid = i[3]; *saux = i[4]; *irq = i[5];
    return ERR_NO_ERR;
}

static int16_t count_kind(int kind, uint8_t *n) {
    tick();
    *n = 0;
    for (int i = 0; i < BOARDS; i++) *n += kind < 0 || table[i].kind == kind;
    return ERR_NO_ERR;
}
int16_t CM200_TotalBoard(uint8_t *n) { return count_kind(-1, n); }
int16_t CM200_TotalCM200Board(uint8_t *n) { return count_kind(KIND_CM200, n); }
int16_t CM200_TotalDNM200Board(uint8_t *n) { return count_kind(KIND_DNM200, n); }
int16_t CM200_TotalCPM200Board(uint8_t *n) { return count_kind(KIND_CPM200, n); }

static int16_t switch_no(int kind, uint8_t index, uint8_t *sw) {
    tick();
    for (int i = 0; i < BOARDS; i++)
        if (table[i].kind == kind && index-- == 0) { *sw = (uint8_t)i; return ERR_NO_ERR; }
    return ERR_BOARD_NUMBER_ERROR;
}
int16_t CM200_GetCM200BoardSwitchNo(uint8_t index, uint8_t *sw) { return switch_no(KIND_CM200, index, sw); }
int16_t CM200_GetDNM200BoardSwitchNo(uint8_t index, uint8_t *sw) { return switch_no(KIND_DNM200, index, sw); }
int16_t CM200_GetCPM200BoardSwitchNo(uint8_t index, uint8_t *sw) { return switch_no(KIND_CPM200, index, sw); }

int16_t CM200_GetCardPortNum(uint8_t bn, uint8_t *n) { KNOWN(bn) (void)b; *n = table[bn].ports; return ERR_NO_ERR; }
int16_t CM200_GetDipSWValue(uint8_t bn, uint8_t *sw) { KNOWN(bn) (void)b; *sw = bn; return ERR_NO_ERR; }

/* Open and manage a board */
int16_t CM200_ActiveBoard(uint8_t bn) {
    KNOWN(bn)
    if (b->active) return ERR_BOARD_ALREADY_ACTIVE_ERROR;
    b->active = 1;
    hardware_reset(b);
    return ERR_NO_ERR;
}
int16_t CM200_CloseBoard(uint8_t bn) { ACTIVE(bn) b->active = 0; return ERR_NO_ERR; }
int16_t CM200_BoardIsActive(uint8_t bn, uint8_t *on) { KNOWN(bn) *on = (uint8_t)b->active; return ERR_NO_ERR; }
int16_t CM200_CheckMCUMode(uint8_t bn, uint8_t *mode) { ACTIVE(bn) *mode = (uint8_t)b->download_mode; return ERR_NO_ERR; }
int16_t CM200_HardwareReset(uint8_t bn) { ACTIVE(bn) hardware_reset(b); return ERR_NO_ERR; }
int16_t CM200_AdjustDateTime(uint8_t bn) {
    ACTIVE(bn)
    b->epoch_us = now_us() - clock_us(CLOCK_REALTIME);
    return ERR_NO_ERR;
}
int16_t CM200_SetSystemDebugMsg(uint8_t bn, uint8_t mode) {
    ACTIVE(bn)
    if (mode > 1) return ERR_SYS_SET_DEBUG_MSG_ERROR;
    b->debug = mode;
    return ERR_NO_ERR;
}

/* Configure CAN ports */
int16_t CM200_SetCANConfig(uint8_t bn, uint8_t pn, uint32_t baud, uint32_t sample, uint8_t filter, uint32_t arbit, uint32_t mask) {
    PORT(bn, pn)
    if (baud < 1 || baud > 1000000 || sample < 1 || sample > 99 || filter > 1) return ERR_SYS_CAN_CONFIG_ERROR;
    p->baud = baud; p->sample = sample; p->filter = filter; p->arbit = arbit; p->mask = mask;
    return ERR_NO_ERR;
}
int16_t CM200_GetCANConfig(uint8_t bn, uint8_t pn, uint32_t *baud, uint32_t *sample, uint8_t *filter, uint32_t *arbit, uint32_t *mask) {
    PORT(bn, pn)
    *baud = p->baud; *sample = p->sample; *filter = p->filter; *arbit = p->arbit; *mask = p->mask;
    return ERR_NO_ERR;
}
int16_t CM200_CANInit(uint8_t bn, uint8_t pn) { PORT(bn, pn) can_init(p); return ERR_NO_ERR; }
int16_t CM200_CANReset(uint8_t bn, uint8_t pn) { PORT(bn, pn) can_reset(p); return ERR_NO_ERR; }
int16_t CM200_EnableCAN(uint8_t bn, uint8_t pn) { PORT(bn, pn) p->on_bus = 1; return ERR_NO_ERR; }
int16_t CM200_DisableCAN(uint8_t bn, uint8_t pn) { PORT(bn, pn) p->on_bus = 0; return ERR_NO_ERR; }
int16_t CM200_CANGetStatus(uint8_t bn, uint8_t pn, uint8_t *status) {
    PORT(bn, pn)
    *status = (uint8_t)(p->on_bus | (p->rx_count > 0) << 1 | p->tx_timeout << 2);
    return ERR_NO_ERR;
}

/* Send and receive frames */
int16_t CM200_SendCANMsg(uint8_t bn, uint8_t pn, uint8_t mode, uint32_t id, uint8_t rtr, uint8_t len, uint8_t *data) {
    PORT(bn, pn) (void)p;
    Frame f;
    int16_t err = make_frame(&f, mode, id, rtr, len, data);
    if (err == ERR_NO_ERR) transmit(bn, pn, &f);
    return err;
}
int16_t CM200_ReceiveCANMsg(uint8_t bn, uint8_t pn, uint8_t *mode, uint32_t *id, uint8_t *rtr, uint8_t *len, uint8_t *data, uint32_t *upper, uint32_t *lower) {
    PORT(bn, pn)
    if (p->rx_count == 0) return ERR_SYS_SOFTBUFF_IS_EMPTY;
    Frame *f = &p->rx[p->rx_head];
    p->rx_head = (p->rx_head + 1) % RX_FRAMES; p->rx_count--;
    *mode = f->mode; *id = f->id; *rtr = f->rtr; *len = f->len;
    memcpy(data, f->data, f->len);
    *upper = (uint32_t)(f->time >> 32); *lower = (uint32_t)f->time;
    return ERR_NO_ERR;
}
int16_t CM200_RxMsgCount(uint8_t bn, uint8_t pn, uint16_t *count) { PORT(bn, pn) *count = (uint16_t)p->rx_count; return ERR_NO_ERR; }
int16_t CM200_IsTxTimeout(uint8_t bn, uint8_t pn, uint8_t *status) { PORT(bn, pn) *status = (uint8_t)p->tx_timeout; return ERR_NO_ERR; }
int16_t CM200_ClearRxSoftBuffer(uint8_t bn, uint8_t pn) { PORT(bn, pn) p->rx_head = p->rx_count = 0; return ERR_NO_ERR; }
int16_t CM200_ClearTxSoftBuffer(uint8_t bn, uint8_t pn) { PORT(bn, pn) p->tx_timeout = 0; return ERR_NO_ERR; }
int16_t CM200_ClearBufferStatus(uint8_t bn, uint8_t pn) { PORT(bn, pn) p->tx_timeout = 0; return ERR_NO_ERR; }
int16_t CM200_ClearSoftBuffer(uint8_t bn, uint8_t pn) { PORT(bn, pn) can_reset(p); return ERR_NO_ERR; }

/* Cyclic frames */
int16_t CM200_AddCyclicTxMsg(uint8_t bn, uint8_t pn, uint8_t mode, uint32_t id, uint8_t rtr, uint8_t len, uint8_t *data, uint32_t period, uint32_t times, uint8_t *handle) {
    PORT(bn, pn)
    Frame f;
    int16_t err = make_frame(&f, mode, id, rtr, len, data);
    if (err != ERR_NO_ERR) return err;
    for (int k = 0; k < CYCLIC_MSGS; k++)
        if (!p->cyclic[k].used) {
            p->cyclic[k] = (Cyclic){ .frame = f, .period = period, .times = times, .used = 1 };
            *handle = (uint8_t)k;
            return ERR_NO_ERR;
        }
    return ERR_SYS_SET_CYCLIC_MSG_ERROR;
}
static Cyclic *cyclic(Port *p, uint8_t handle) { return handle < CYCLIC_MSGS && p->cyclic[handle].used ? &p->cyclic[handle] : NULL; }
#define CYCLIC(bn, pn, h) PORT(bn, pn) Cyclic *c = cyclic(p, h); if (!c) return ERR_SYS_SET_CYCLIC_MSG_ERROR;

int16_t CM200_EnableCyclicTxMsg(uint8_t bn, uint8_t pn, uint8_t h) {
    CYCLIC(bn, pn, h)
    c->enabled = 1;
    c->due = (uint64_t)now_us() / 1000;
    tick();
    return ERR_NO_ERR;
}
int16_t CM200_DisableCyclicTxMsg(uint8_t bn, uint8_t pn, uint8_t h) { CYCLIC(bn, pn, h) c->enabled = 0; return ERR_NO_ERR; }
int16_t CM200_DeleteCyclicTxMsg(uint8_t bn, uint8_t pn, uint8_t h) { CYCLIC(bn, pn, h) memset(c, 0, sizeof *c); return ERR_NO_ERR; }
int16_t CM200_CheckCyclicTxRestMsg(uint8_t bn, uint8_t pn, uint8_t h, uint32_t *rest) { CYCLIC(bn, pn, h) *rest = c->times - c->sent; return ERR_NO_ERR; }

/* DPRAM, little-endian */
#define DPRAM(bn, addr, n) ACTIVE(bn) if ((addr) + (n) > DPRAM_SIZE) return ERR_DPRAM_ADDR_OVER_RANGE;
static int16_t dpram_write(uint8_t bn, uint16_t addr, uint32_t value, int n) {
    DPRAM(bn, addr, n)
    for (int i = 0; i < n; i++) b->dpram[addr + i] = (uint8_t)(value >> 8 * i);
    return ERR_NO_ERR;
}
static int16_t dpram_read(uint8_t bn, uint16_t addr, uint32_t *value, int n) {
    DPRAM(bn, addr, n)
    *value = 0;
    for (int i = 0; i < n; i++) *value |= (uint32_t)b->dpram[addr + i] << 8 * i;
    return ERR_NO_ERR;
}
int16_t CM200_DPRAMWriteByte(uint8_t bn, uint16_t addr, uint8_t data) { return dpram_write(bn, addr, data, 1); }
int16_t CM200_DPRAMWriteWord(uint8_t bn, uint16_t addr, uint16_t data) { return dpram_write(bn, addr, data, 2); }
int16_t CM200_DPRAMWriteDword(uint8_t bn, uint16_t addr, uint32_t data) { return dpram_write(bn, addr, data, 4); }
int16_t CM200_DPRAMReadByte(uint8_t bn, uint16_t addr, uint8_t *data) {
    uint32_t v = 0; int16_t err = dpram_read(bn, addr, &v, 1); *data = (uint8_t)v; return err;
}
int16_t CM200_DPRAMReadWord(uint8_t bn, uint16_t addr, uint16_t *data) {
    uint32_t v = 0; int16_t err = dpram_read(bn, addr, &v, 2); *data = (uint16_t)v; return err;
}
int16_t CM200_DPRAMReadDword(uint8_t bn, uint16_t addr, uint32_t *data) { return dpram_read(bn, addr, data, 4); }
int16_t CM200_DPRAMWriteMultiByte(uint8_t bn, uint16_t addr, uint8_t *data, uint16_t n) { DPRAM(bn, addr, n) memcpy(b->dpram + addr, data, n); return ERR_NO_ERR; }
int16_t CM200_DPRAMReadMultiByte(uint8_t bn, uint16_t addr, uint8_t *data, uint16_t n) { DPRAM(bn, addr, n) memcpy(data, b->dpram + addr, n); return ERR_NO_ERR; }
int16_t CM200_DPRAMMemset(uint8_t bn, uint16_t addr, uint8_t data, uint16_t n) { DPRAM(bn, addr, n) memset(b->dpram + addr, data, n); return ERR_NO_ERR; }

/* The user program on the board's MCU, which echoes commands and interrupts while it runs */
int16_t CM200_RunUserProgram(uint8_t bn) { ACTIVE(bn) b->user_running = 1; return ERR_NO_ERR; }
int16_t CM200_EndUserProgram(uint8_t bn) { ACTIVE(bn) b->user_running = 0; return ERR_NO_ERR; }
int16_t CM200_SendCmd(uint8_t bn, uint8_t *data, uint16_t n) {
    ACTIVE(bn)
    if (n > CMD_SIZE) return ERR_SIZE_OF_DATA_OVER_RANGE;
    if (b->user_running) { memcpy(b->reply, data, n); b->reply_len = n; b->reply_ready = 1; }
    return ERR_NO_ERR;
}
int16_t CM200_ReceiveCmd(uint8_t bn, uint8_t *data, uint16_t *n) {
    ACTIVE(bn)
    if (!b->reply_ready) return ERR_SYS_NO_DPRAM_COMMDAND;
    memcpy(data, b->reply, b->reply_len);
    *n = b->reply_len; b->reply_ready = 0;
    return ERR_NO_ERR;
}
int16_t CM200_ClearReceiveCmd(uint8_t bn) { ACTIVE(bn) b->reply_ready = 0; return ERR_NO_ERR; }
int16_t CM200_InstallUserISR(uint8_t bn, void (*isr)(void)) {
    ACTIVE(bn)
    if (b->isr) return ERR_SYS_USERISR_ALREADY_INSTALL;
    b->isr = isr;
    return ERR_NO_ERR;
}
int16_t CM200_RemoveUserISR(uint8_t bn) { ACTIVE(bn) b->isr = NULL; return ERR_NO_ERR; }
int16_t CM200_DPRAMInttToMCU(uint8_t bn, uint8_t type) {
    ACTIVE(bn)
    if (!b->user_running) return ERR_NO_ERR;
    b->intt_type = type;
    if (b->isr) b->isr();
    return ERR_NO_ERR;
}
int16_t CM200_ReadUserInttType(uint8_t bn, uint8_t *type) { ACTIVE(bn) *type = b->intt_type; return ERR_NO_ERR; }

/* Firmware update */
#define DOWNLOAD_MODE(bn) ACTIVE(bn) if (!b->download_mode) return ERR_FIRMWARE_MODE_ERROR;
int16_t CM200_Load_IntoDownloadMode(uint8_t bn) { ACTIVE(bn) b->download_mode = 1; return ERR_NO_ERR; }
int16_t CM200_Load_Init(uint8_t bn) { DOWNLOAD_MODE(bn) b->image_len = 0; return ERR_NO_ERR; }
int16_t CM200_Load_DownloadData(uint8_t bn, uint32_t offset, uint32_t len, uint8_t *data) {
    DOWNLOAD_MODE(bn) (void)data;
    if ((uint64_t)offset + len > IMAGE_SIZE) return ERR_SYS_SIZE_OF_DATA_OVER_RANGE;
    if (offset + len > b->image_len) b->image_len = offset + len;
    return ERR_NO_ERR;
}
int16_t CM200_Load_SetFirmwareInfo(uint8_t bn, uint8_t *name, int16_t year, uint8_t month, uint8_t day, uint8_t hour, uint8_t minute, uint8_t second, uint32_t size) {
    DOWNLOAD_MODE(bn)
    if (strnlen((const char *)name, sizeof b->fw_name) == sizeof b->fw_name) return ERR_SIZE_OF_NAME_OVER_RANGE;
    if (size != b->image_len) return ERR_SYS_SET_FW_INFO_ERROR;
    strcpy(b->fw_name, (const char *)name);
    b->fw_year = year; b->fw_month = month; b->fw_day = day;
    b->fw_hour = hour; b->fw_minute = minute; b->fw_second = second; b->fw_size = size;
    b->has_fw = 1;
    return ERR_NO_ERR;
}
int16_t CM200_Load_GetFirmwareInfo(uint8_t bn, uint8_t *name, int16_t *year, uint8_t *month, uint8_t *day, uint8_t *hour, uint8_t *minute, uint8_t *second, uint32_t *size) {
    ACTIVE(bn)
    if (!b->has_fw) return ERR_SYS_NO_FW_EXIST_ERROR;
    strcpy((char *)name, b->fw_name);
    *year = b->fw_year; *month = b->fw_month; *day = b->fw_day;
    *hour = b->fw_hour; *minute = b->fw_minute; *second = b->fw_second; *size = b->fw_size;
    return ERR_NO_ERR;
}
int16_t CM200_Load_GetMCUStatus(uint8_t bn, uint32_t *status) { ACTIVE(bn) *status = (uint32_t)(b->download_mode | b->has_fw << 1); return ERR_NO_ERR; }
int16_t CM200_Load_GetBLFirmwareVer(uint8_t bn, uint16_t *version) { ACTIVE(bn) *version = BOOT_LOADER_VERSION; return ERR_NO_ERR; }
int16_t CM200_Load_RunProgram(uint8_t bn) {
    ACTIVE(bn)
    if (!b->has_fw) return ERR_SYS_NO_FW_EXIST_ERROR;
    b->download_mode = 0;
    return ERR_NO_ERR;
}
int16_t CM200_Load_Reset(uint8_t bn) {
    int16_t err = CM200_Load_RunProgram(bn);
    if (err == ERR_NO_ERR) hardware_reset(&boards[bn]);
    return err;
}
