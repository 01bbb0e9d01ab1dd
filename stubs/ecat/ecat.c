/* Stand-in for WelredexEcatSdk.dll, the EtherCAT master library that
   ElvaVia.EtherCAT.SafeNativeMethods declares (src/EtherCAT/SafeNativeMethods.cs), written from
   its callers. Its boards are the PCI boards of the stand-in PC: the Win32_PnPEntity lines of the
   device list (the file named by ELVAVIA_MACHINE, or machine.txt beside this library), numbered
   0, 1, ... in list order (PhysId = net). Two board types:
   LX550 (SUBSYS_A55F5032), whose EtherCAT net holds
     slave 0  16-channel digital input      slave 4  3-channel counter (3-byte records in its InPDO)
     slave 1  16-channel digital output     slave 5-7 servo drives = axes 0, 1, 2 (axis 1 has the
     slave 2  4-channel analog input                   vendor ID the library treats as OMRON)
     slave 3  4-channel analog output
   LX551 (SUBSYS_A5505032), whose net holds a 16-channel digital input (slave 0) and the CiA 402
   slave drives the library runs through their process data (Info_Axis_EtherCAT_Slave):
     slave 1  EMS (1 axis)    slave 2  ETS-MC02P (2 axes)    slave 3  ETS-OHT (2 axes)
     slave 4  CMC (6 axes, then a SUM record); their aliases number the axes 0 to 10.
   The machine is wired: DI channel n reads DO channel n, AI channel n reads AO channel n, counter
   channel n counts the rising edges of DO channel n. Every slave keeps CoE SDO objects, its slice
   of the net's InPDO/OutPDO images, an EEPROM and ESC registers. Axes move in time at their speed
   (positions are computed from the clock when asked); blocking calls wait until the move ends.
   List motion: while a list is begun, interpolated moves of its axes and delays are queued (each
   with the speed pattern and step ID set at that time); a running list starts them one after the
   other, each where the last one ended in time, and reports the running step and the steps left.
   The slave drives run in a bus cycle of their own (a thread, every 0.2 ms): each reads its
   OutPDO record (control word, mode, target) and answers in its InPDO record as a CiA 402 drive:
   state machine, profile position moves on the rising edge of bit 4 (bit 6 relative, bit 8 halt)
   at the profile velocity 0x6081, homing to the home switch, fault reset on bit 7, position reset
   on bit 11, and a fault when the axis runs past the end of its travel.
   Every call returns its error code (0 = success) unless it returns a value, and writes it to the
   last parameter. ecGn_LoadDevice (re)initialises the whole machine; ecGn_LoadDeviceEx is left
   out, the loader falls back to ecGn_LoadDevice. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

/* Error codes, named as in Log.GetErrorString_ECAT. */
enum {
    E_NOT_LOADED = -5, E_DEVIDX = -11, E_NETID = -20, E_SLAVE = -25, E_CHANNEL = -30, E_IXMAP = -40,
    E_LMMAP = -55, E_FUNC_ARG = -60, E_BUFFER = -95, E_FILE = -125, E_SDO_ABORT = -10660,
    E_PARAM = -21010, E_SPEED = -21012, E_NUMAXIS = -21015, E_MAST = -21016, E_IX_AXES = -21030,
    E_SEMG = -21049, E_SVOFF = -21057, E_BUSY = -21060, E_ALARM = -21062,
};

#define MAX_SLV 16
#define MAX_AX 8
#define MAX_SDO 160
#define IMG 1024
#define EEPR 512
#define REGS 0x1000
#define PC1 256
#define PC2 64
#define NMAP 16
#define LMQ 128
#define MAX_BOARDS 4
#define MAX_DRV 16
#define HOME_SENSOR -10000.0   /* machine position of each axis's home sensor, in pulses */

/* ---- slave types ---- */
typedef struct {
    uint32_t vend, prod;
    uint8_t axisType, axisCount;     /* TEcModDevType: 0 I/O module, 1 drive axis of the master */
    int di, dout, ai, ao, cnt;       /* channel counts */
    int inSize, outSize;             /* PDO bytes */
    int drv;                         /* slave drive kind (D_...), its axes are axisCount */
} SlvType;

/* Slave drives: PDO record sizes per axis, offsets of Velocity_Actual_Value and Digital_Input in
   the InPDO record (0 = none), and whether the target and the drive's objects are floats; as the
   structs of src/EtherCAT/Slave.cs (Pack = 1). */
enum { D_NONE, D_OHT, D_MC02P, D_EMS, D_CMC };
static const struct { int in, out, vel, di, flt; } DK[] = {
    { 0, 0, 0, 0, 0 }, { 11, 9, 0, 7, 0 }, { 15, 9, 7, 11, 1 }, { 15, 9, 7, 11, 0 }, { 11, 13, 7, 0, 0 },
};

#define OWN 0xAAAAAAAAu
static const SlvType T_DI16 = { OWN, 0x5032E016, 0, 0, 16, 0, 0, 0, 0, 2, 0 };
static const SlvType T_DO16 = { OWN, 0x5032E116, 0, 0, 0, 16, 0, 0, 0, 0, 2 };
static const SlvType T_AI4 = { OWN, 0x5032E204, 0, 0, 0, 0, 4, 0, 0, 8, 0 };
static const SlvType T_AO4 = { OWN, 0x5032E304, 0, 0, 0, 0, 0, 4, 0, 0, 8 };
static const SlvType T_CNT3 = { OWN, 0x50323552, 0, 0, 0, 0, 0, 0, 3, 9, 0 };
static const SlvType T_SERVO = { 0x00000100, 0x00010001, 1, 1, 0, 0, 0, 0, 0, 10, 10 };
static const SlvType T_SERVO_O = { 0x00000083, 0x00020001, 1, 1, 0, 0, 0, 0, 0, 10, 10 };

static const SlvType T_EMS = { OWN, 0x5032B761, 2, 1, 0, 0, 0, 0, 0, 15, 9, D_EMS };
static const SlvType T_MC02P = { OWN, 0x50324762, 2, 2, 0, 0, 0, 0, 0, 30, 18, D_MC02P };
static const SlvType T_OHT = { OWN, 0x5032D752, 2, 2, 0, 0, 0, 0, 0, 22, 18, D_OHT };
static const SlvType T_CMC = { OWN, 0x50323766, 2, 6, 0, 0, 0, 0, 0, 77, 91, D_CMC };

static const SlvType *const NET0[] = { &T_DI16, &T_DO16, &T_AI4, &T_AO4, &T_CNT3, &T_SERVO, &T_SERVO_O, &T_SERVO };
static const SlvType *const NET1[] = { &T_DI16, &T_EMS, &T_MC02P, &T_OHT, &T_CMC };
static const struct { const char *subsys; int prodId, nslv; const SlvType *const *slv; } BTYPES[] = {
    { "SUBSYS_A55F5032", 0xA55F, 8, NET0 },
    { "SUBSYS_A5505032", 0xA550, 5, NET1 },
};

/* ---- structs mirrored from the wrapper ---- */
typedef struct { int PhysId, ProdId; } TEcDevInfo;
typedef struct { int NumDi, NumDo, NumAi, NumAo; } TEcNetConfig;
typedef struct { uint16_t PhysAddr, AliasILValue; uint32_t VendId, ProdCode; uint8_t AxisType, AxisCount; uint16_t FMMU[16]; } TEcSlaveCfg;
typedef struct { int Di, Do, Ai, Ao; } TEcSlvTypeInfo;
typedef struct { int SlvIdx, NumChans, StaGlobChan; } TEcDioChanMap;
typedef struct { int SlvIdx, SlotIndex, IsSlot, GlobalCh; } TEcAioChanMap;
typedef struct { uint16_t AddrOfs, BitIdx; } TEcLogicAddr;
typedef struct { int nFwCompResult, nWdmCompResult; } TEcFileVerInfo_SDK;
typedef struct { int nFwCompResult; } TEcFileVerInfo_WDM;
typedef struct { int Major, Minor, Build, Rev; } TEcFileVerInfo_FW;
typedef struct { int AxisX, AxisY, NumRows, NumCols; double OriginX, OriginY, PitchX, PitchY; } TEcmPC2DHeader;

/* ---- state ---- */
typedef struct { uint16_t idx; uint8_t sub, len; uint8_t data[64]; } SdoObj;

typedef struct {
    const SlvType *t;
    uint16_t phys, alias;
    int inOfs, outOfs, diCh, doCh, aiCh, aoCh;   /* image offsets, first global channels */
    int nsdo;
    SdoObj sdo[MAX_SDO];
    uint8_t eepr[EEPR], reg[REGS];
} Slave;

enum { M_IDLE = 0, M_POS_CORR = 1, M_PTP = 3, M_HOME = 4, M_IX = 5, M_VEL = 7 };
enum { MIO_SVOFF_MOVE = 1, MIO_SWL_STOP = 7 };

typedef struct {
    int slv, svon, alarm, kind, ixmap, autoTorq;
    double pos, shift;                          /* command position, machine offset (pulses) */
    double p0, dist, sgn, v, t0;                /* running move, pulses and pulses/s */
    double unitDist, unitSpeed, ratio, jerk, rdp;
    int spdMode; double ini, end, work, acc, dec;
    int mio[8], operMode, slEn; double slN, slP;
    int ringEn, ringRange, ringDir, ringAbs, mastInpEn; double mastInpRange;
    int syncEn, syncOneShot, syncRef, syncType, syncMethod; double syncPos;
    int maxProfSpd; unsigned maxSpd; int targVel, targTorq;
    int esEn, esOfsMode, esEdge, esOfsTime; TEcLogicAddr esAddr; double esDist; uint8_t esCh, probe[2];
    int sdEn, sdLatch, sdInv, sdFilter, sdOfsType; unsigned sdAddr; double sdSpeed, sdOfs;
    int doBits, doMaskEn, doMask;
    int hMode, hOpt, hSpdMode, hDone; double hWork, hAcc, hDec, hRev, hOfs;
    int msOn, msMaster; double msRatio, msBase, msMBase;
    int pcN, pcEn; double pcRef[PC1], pcAct[PC1];
    int pc2En; TEcmPC2DHeader pc2; float pc2Tab[PC2 * PC2];
} Axis;

typedef struct { int vec, mode; double ini, end, work, acc, dec; } IxSpd;
typedef struct { int n, ax[MAX_AX]; IxSpd s; } IxMap;
typedef struct { int active, arc; double t0, dur, p0[MAX_AX], p1[MAX_AX], cx, cy, r, a0, sweep; } IxMove;

/* A list step: an interpolated move of map m (op, its arguments) or a delay, queued at time tq. */
enum { OP_LINE = 1, OP_ARC_ANG, OP_ARC_POS, OP_ARC_3P, OP_DELAY };
typedef struct { int op, m, rel, dir, stepId; double a[MAX_AX], tq; IxSpd s; } LmItem;
typedef struct {
    int begun, running, stopping, paused, cur, mask1, mask2, depth, stepId, head, count;
    double last, end;                           /* end time of the last step, of a running delay */
    LmItem q[LMQ], run;                         /* queue ring, the running (or last) step */
} LmMap;

/* One axis of a slave drive: CiA 402 state, motion in drive units (org = position value at the
   machine's zero), homing status (1 attained, 2 error). */
enum { S_SOD, S_RTSO, S_SO, S_OE };
typedef struct {
    int slv, k, kind, state, fault, lastCw, ack, mode, moving, homing, hstat;
    double pos, org, p0, dist, sgn, v, t0;
} Drive;

typedef struct {
    int id, prodId, nslv, nax, semg, semgDecel;
    Slave slv[MAX_SLV];
    Axis ax[MAX_AX];
    uint8_t in[IMG], out[IMG], lastDo[32];
    IxMap map[NMAP];
    IxMove ix[NMAP];
    LmMap lm[NMAP];
    int ndrv;
    Drive drv[MAX_DRV];
} Net;

static Net nets[MAX_BOARDS];
static int nboards, btype[MAX_BOARDS], loaded;
/* mx guards the master's axes, interpolation and lists (the G-code run polls from two threads),
   dmx the slave drives and the CoE objects (the drives' bus cycle runs in its own thread). */
static pthread_mutex_t mx = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP, dmx = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
#define LOCK(m) pthread_mutex_lock(&m)
#define UNLOCK(m) pthread_mutex_unlock(&m)

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec * 1e-9;
}

/* ---- CoE objects ---- */
static SdoObj *sdo_find(Slave *s, int idx, int sub, int create)
{
    for (int i = 0; i < s->nsdo; i++)
        if (s->sdo[i].idx == idx && s->sdo[i].sub == sub) return &s->sdo[i];
    if (!create || s->nsdo == MAX_SDO) return NULL;
    SdoObj *o = &s->sdo[s->nsdo++];
    memset(o, 0, sizeof *o);
    o->idx = (uint16_t)idx;
    o->sub = (uint8_t)sub;
    return o;
}

static void sdo_put(Slave *s, int idx, int sub, int len, uint32_t v)
{
    SdoObj *o = sdo_find(s, idx, sub, 1);
    o->len = (uint8_t)len;
    memcpy(o->data, &v, 4);
}

/* Numeric objects: 4-byte objects of a float drive hold floats, the others integers. */
static void obj_put(Slave *s, int idx, int sub, int len, int flt, double v)
{
    uint32_t raw = (uint32_t)(int32_t)lround(v);
    float f = (float)v;
    if (flt && len == 4) memcpy(&raw, &f, 4);
    sdo_put(s, idx, sub, len, raw);
}

static double obj_get(Slave *s, int idx, int sub, int flt)
{
    SdoObj *o = sdo_find(s, idx, sub, 0);
    int32_t i = 0;
    float f;
    if (!o) return 0;
    if (flt && o->len == 4) return memcpy(&f, o->data, 4), f;
    memcpy(&i, o->data, o->len < 4 ? o->len : 4);
    return o->len == 1 ? (int8_t)i : o->len == 2 ? (int16_t)i : i;
}

/* ---- slave drives (CiA 402) ---- */
#define TRAVEL 1000000.0    /* end of travel on either side of the machine's zero, drive units */
#define HOME_SW -2000.0     /* machine position of the home switch */

/* The objects of axis k: CiA 402 ones 0x800 apart, the maker's 0x2000/0x2001 blocks 16 apart. */
static const struct { uint16_t idx, step; uint8_t sub, len; double v; } DRV_OBJ[] = {
    { 0x6081, 0x800, 0, 4, 100000 }, { 0x6083, 0x800, 0, 4, 1000000 }, { 0x6084, 0x800, 0, 4, 1000000 },
    { 0x6086, 0x800, 0, 2, 0 }, { 0x607F, 0x800, 0, 4, 1000000 }, { 0x607D, 0x800, 1, 4, -TRAVEL },
    { 0x607D, 0x800, 2, 4, TRAVEL }, { 0x6098, 0x800, 0, 1, 0 }, { 0x6099, 0x800, 1, 4, 20000 },
    { 0x6099, 0x800, 2, 4, 2000 }, { 0x609A, 0x800, 0, 4, 1000000 }, { 0x607C, 0x800, 0, 4, 0 },
    { 0x605D, 0x800, 0, 2, 1 }, { 0x2001, 16, 1, 4, 1 }, { 0x2001, 16, 2, 4, 1 },
    { 0x2000, 16, 1, 1, 0 }, { 0x2000, 16, 2, 1, 0 }, { 0x2000, 16, 3, 1, 0 }, { 0x2000, 16, 4, 1, 0 },
    { 0x2000, 16, 6, 1, 0 }, { 0x2000, 16, 7, 1, 0 }, { 0x2000, 16, 9, 1, 0 }, { 0x2000, 16, 0xA, 1, 0 },
};

static double drv_obj(Net *n, Drive *d, int idx, int sub)
{
    return obj_get(&n->slv[d->slv], idx + (idx >= 0x6000 ? 0x800 : 16) * d->k, sub, DK[d->kind].flt);
}

static void drv_go(Drive *d, double target, double v, double t)
{
    if (!(v > 0)) return;
    d->p0 = d->pos, d->dist = fabs(target - d->pos), d->sgn = target >= d->pos ? 1 : -1;
    d->v = v, d->t0 = t, d->moving = 1;
}

/* One bus cycle of one drive axis: read its OutPDO record, move, answer in its InPDO record. */
static void drv_cycle(Net *n, Drive *d, double t)
{
    static const uint16_t SW[] = { 0x40, 0x21, 0x23, 0x27 };
    Slave *s = &n->slv[d->slv];
    uint8_t *o = n->out + s->outOfs + d->k * DK[d->kind].out, *in = n->in + s->inOfs + d->k * DK[d->kind].in;
    int32_t cw, ti;
    float tf;
    memcpy(&cw, o, 4), memcpy(&ti, o + 5, 4), memcpy(&tf, o + 5, 4);
    double target = DK[d->kind].flt ? tf : ti;
    int rise = cw & ~d->lastCw;
    d->lastCw = cw;
    if (d->moving) {
        double run = d->v * (t - d->t0);
        d->pos = d->p0 + d->sgn * fmin(run, d->dist);
        if (run >= d->dist) {
            d->moving = 0;
            if (d->homing) d->homing = 0, d->hstat = 1, d->pos = drv_obj(n, d, 0x607C, 0), d->org = d->pos - HOME_SW;
        }
        if (fabs(d->pos - d->org) > TRAVEL)
            d->pos = d->org + copysign(TRAVEL, d->pos - d->org), d->moving = d->homing = 0, d->fault = 1;
    }
    /* The drive walks through the states the control word allows; a fault waits for bit 7. */
    if (d->fault) { if (rise & 0x80) d->fault = 0, d->state = S_SOD; }
    else d->state = (cw & 6) != 6 ? S_SOD : !(cw & 1) ? S_RTSO : !(cw & 8) ? S_SO : S_OE;
    if (o[4] == 1 || o[4] == 6) d->mode = o[4];
    if (d->state != S_OE || d->fault || (cw & 0x100)) d->moving = d->homing = 0;
    else if ((rise & 0x10) && d->mode == 6) {
        double v = drv_obj(n, d, 0x6099, 1);
        d->hstat = v > 0 ? 0 : 2;
        if (v > 0) drv_go(d, d->org + HOME_SW, v, t), d->homing = 1;
    } else if (rise & 0x10) {
        double tgt = cw & 0x40 ? d->pos + target : target;
        if (drv_obj(n, d, 0x2000, 0xA)) tgt = fmin(fmax(tgt, drv_obj(n, d, 0x607D, 1)), drv_obj(n, d, 0x607D, 2));
        drv_go(d, tgt, drv_obj(n, d, 0x6081, 0), t);
    }
    if ((rise & 0x800) && !d->moving) d->org -= d->pos, d->pos = 0;
    d->ack = (cw & 0x10) && (d->ack || (rise & 0x10));
    uint16_t sw = (uint16_t)((d->fault ? 0x08 : SW[d->state]) | 0x200 | !d->moving << 10
        | (d->mode == 6 ? (d->hstat == 1) << 12 | (d->hstat == 2) << 13 : d->ack << 12));
    int32_t p = (int32_t)lround(d->pos), v = d->moving ? (int32_t)lround(d->sgn * d->v) : 0;
    uint32_t di = (uint32_t)d->fault | (uint32_t)(!d->fault && d->state != S_SOD) << 1 | (uint32_t)(!d->fault && d->state == S_OE) << 16;
    memcpy(in, &sw, 2), in[2] = (uint8_t)d->mode, memcpy(in + 3, &p, 4);
    if (DK[d->kind].vel) memcpy(in + DK[d->kind].vel, &v, 4);
    if (DK[d->kind].di) memcpy(in + DK[d->kind].di, &di, 4);
}

static pthread_t bus_th;
static volatile int bus_on;

static void *bus_cycle(void *arg)
{
    while (bus_on) {
        int any = 0;
        LOCK(dmx);
        double t = now();
        for (int b = 0; b < nboards; b++)
            for (int i = 0; i < nets[b].ndrv; i++) drv_cycle(&nets[b], &nets[b].drv[i], t), any = 1;
        UNLOCK(dmx);
        usleep(any ? 200 : 10000);
    }
    return NULL;
}

static void start_bus(void)
{
    bus_on = 1;
    if (pthread_create(&bus_th, NULL, bus_cycle, NULL)) bus_on = 0;
}

/* The bus thread ends before the library is unloaded (or the process exits). */
__attribute__((destructor)) static void stop_bus(void)
{
    if (bus_on) bus_on = 0, pthread_join(bus_th, NULL);
}

/* ---- load ---- */
/* The boards are the PCI boards of the stand-in PC's device list, in list order. */
static void find_boards(void)
{
    char path[4096] = "machine.txt", line[1024];
    const char *env = getenv("ELVAVIA_MACHINE");
    Dl_info info;
    if (env && *env) snprintf(path, sizeof path, "%s", env);
    else if (dladdr((void *)find_boards, &info) && info.dli_fname && strrchr(info.dli_fname, '/'))
        snprintf(path, sizeof path, "%.*s/machine.txt", (int)(strrchr(info.dli_fname, '/') - info.dli_fname), info.dli_fname);
    FILE *f = fopen(path, "r");
    nboards = 0;
    while (f && nboards < MAX_BOARDS && fgets(line, sizeof line, f))
        for (int t = 0; strstr(line, "Win32_PnPEntity") && t < (int)(sizeof BTYPES / sizeof BTYPES[0]); t++)
            if (strstr(line, BTYPES[t].subsys)) btype[nboards++] = t;
    if (f) fclose(f);
}

static void init_net(Net *n, int b)
{
    int in = 0, out = 0, di = 0, dout = 0, ai = 0, ao = 0, type = btype[b];
    memset(n, 0, sizeof *n);
    n->id = b;
    n->prodId = BTYPES[type].prodId;
    n->nslv = BTYPES[type].nslv;
    for (int i = 0; i < n->nslv; i++) {
        Slave *s = &n->slv[i];
        const SlvType *t = s->t = BTYPES[type].slv[i];
        s->phys = (uint16_t)(0x3E9 + i);
        s->inOfs = in, s->outOfs = out, s->diCh = di, s->doCh = dout, s->aiCh = ai, s->aoCh = ao;
        in += t->inSize, out += t->outSize, di += t->di, dout += t->dout, ai += t->ai, ao += t->ao;
        sdo_put(s, 0x1000, 0, 4, t->axisType ? 0x00020192 : 0x00000191);
        sdo_put(s, 0x1018, 1, 4, t->vend);
        sdo_put(s, 0x1018, 2, 4, t->prod);
        sdo_put(s, 0x1018, 3, 4, 1);
        for (int c = 0; c < t->ai; c++) {
            sdo_put(s, 0x8000 + c * 16, 1, 1, 0);   /* range of a plain module */
            sdo_put(s, 0x8000 + c * 16, 3, 1, 0);   /* 0 volt, 1 current */
            sdo_put(s, 0x8000 + c * 16, 9, 1, 0);   /* range code */
        }
        for (int c = 0; c < t->ao; c++) sdo_put(s, 0x8000 + c * 16, 1, 2, 0);
        if (t->ai || t->ao) sdo_put(s, 0xF001, 0, 2, 1);
        memcpy(s->eepr + 0x08, &t->vend, 4);
        memcpy(s->eepr + 0x0C, &t->prod, 4);
        memcpy(s->reg + 0x10, &s->phys, 2);
        s->reg[0x130] = 8;                          /* AL status: OP */
        if (t->axisType == 1) {
            Axis *a = &n->ax[n->nax];
            memset(a, 0, sizeof *a);
            a->slv = i;
            s->alias = (uint16_t)(n->nax + 1);
            memcpy(s->reg + 0x12, &s->alias, 2);
            sdo_put(s, 0x6040, 0, 2, 0);
            sdo_put(s, 0x6041, 0, 2, 0x0250);
            sdo_put(s, 0x6060, 0, 1, 8);
            sdo_put(s, 0x6064, 0, 4, 0);
            a->unitDist = a->unitSpeed = a->ratio = 1;
            a->spdMode = 1, a->work = 10000, a->acc = a->dec = 100000;
            a->operMode = 8, a->ringRange = 100000;
            a->slN = -1e9, a->slP = 1e9, a->mio[MIO_SWL_STOP] = 1;
            a->hSpdMode = 1, a->hWork = 10000, a->hAcc = a->hDec = 100000, a->hRev = 1000;
            a->msMaster = -1, a->msRatio = 1;
            n->nax++;
        }
        if (t->drv) s->alias = (uint16_t)(n->ndrv + 1);
        for (int k = 0; t->drv && k < t->axisCount; k++) {
            Drive *d = &n->drv[n->ndrv++];
            d->slv = i, d->k = k, d->kind = t->drv, d->state = S_SOD;
            for (int j = 0; j < (int)(sizeof DRV_OBJ / sizeof DRV_OBJ[0]); j++)
                obj_put(s, DRV_OBJ[j].idx + DRV_OBJ[j].step * k, DRV_OBJ[j].sub, DRV_OBJ[j].len, DK[t->drv].flt, DRV_OBJ[j].v);
        }
    }
}

int ecGn_LoadDevice(int *err)
{
    static pthread_once_t once = PTHREAD_ONCE_INIT;
    pthread_once(&once, start_bus);
    LOCK(mx), LOCK(dmx);
    find_boards();
    for (int b = 0; b < nboards; b++) init_net(&nets[b], b);
    loaded = 1;
    UNLOCK(dmx), UNLOCK(mx);
    return *err = 0;
}

int ecGn_GetNumDevices(int *err)
{
    *err = loaded ? 0 : E_NOT_LOADED;
    return loaded ? nboards : 0;
}

int ecGn_GetDevInfo(int devIndex, TEcDevInfo *d, int *err)
{
    if (!loaded) return *err = E_NOT_LOADED;
    if (devIndex < 0 || devIndex >= nboards) return *err = E_DEVIDX;
    d->PhysId = nets[devIndex].id;
    d->ProdId = nets[devIndex].prodId;
    return *err = 0;
}

/* ---- lookups ---- */
static Net *net_of(int id, int *err)
{
    *err = 0;
    if (!loaded) { *err = E_NOT_LOADED; return NULL; }
    for (int i = 0; i < nboards; i++) if (nets[i].id == id) return &nets[i];
    *err = E_NETID;
    return NULL;
}

static Slave *slv_idx(int net, int idx, Net **pn, int *err)
{
    Net *n = net_of(net, err);
    if (pn) *pn = n;
    if (!n) return NULL;
    if (idx < 0 || idx >= n->nslv) { *err = E_SLAVE; return NULL; }
    return &n->slv[idx];
}

static int phys_idx(Net *n, int phys)
{
    for (int i = 0; i < n->nslv; i++) if (n->slv[i].phys == phys) return i;
    return -1;
}

static Slave *slv_phys(int net, int phys, Net **pn, int *err)
{
    Net *n = net_of(net, err);
    if (pn) *pn = n;
    if (!n) return NULL;
    int i = phys_idx(n, phys);
    if (i < 0) { *err = E_SLAVE; return NULL; }
    return &n->slv[i];
}

static void update(Net *n, Axis *a);
static void lm_poll(Net *n);

static Axis *ax_of(int net, int ax, Net **pn, int *err)
{
    Net *n = net_of(net, err);
    if (pn) *pn = n;
    if (!n) return NULL;
    if (ax < 0 || ax >= n->nax) { *err = E_CHANNEL; return NULL; }
    lm_poll(n);
    update(n, &n->ax[ax]);
    return &n->ax[ax];
}

/* ---- process image: wiring and channels ---- */
static int bit_get(const uint8_t *img, int ofs, int ch) { return img[ofs + ch / 8] >> (ch % 8) & 1; }
static void bit_set(uint8_t *img, int ofs, int ch, int v)
{
    if (v) img[ofs + ch / 8] |= (uint8_t)(1 << ch % 8);
    else img[ofs + ch / 8] &= (uint8_t)~(1 << ch % 8);
}

/* Finds the slave holding global channel ch of a kind (0 DI, 1 DO, 2 AI, 3 AO). */
static Slave *chan_slave(Net *n, int kind, int ch, int *local)
{
    for (int i = 0; i < n->nslv; i++) {
        Slave *s = &n->slv[i];
        int first = kind == 0 ? s->diCh : kind == 1 ? s->doCh : kind == 2 ? s->aiCh : s->aoCh;
        int cnt = kind == 0 ? s->t->di : kind == 1 ? s->t->dout : kind == 2 ? s->t->ai : s->t->ao;
        if (ch >= first && ch < first + cnt) { *local = ch - first; return s; }
    }
    return NULL;
}

static int do_state(Net *n, int ch)
{
    int l;
    Slave *s = chan_slave(n, 1, ch, &l);
    return s ? bit_get(n->out, s->outOfs, l) : 0;
}

/* One bus cycle: inputs take the wired outputs, counters count rising DO edges. */
static void tick(Net *n)
{
    for (int i = 0; i < n->nslv; i++) {
        Slave *s = &n->slv[i];
        for (int c = 0; c < s->t->di; c++) bit_set(n->in, s->inOfs, c, do_state(n, s->diCh + c));
        for (int c = 0; c < s->t->ai; c++) {
            int l;
            Slave *o = chan_slave(n, 3, s->aiCh + c, &l);
            int16_t v = 0;
            if (o) memcpy(&v, n->out + o->outOfs + 2 * l, 2);
            memcpy(n->in + s->inOfs + 2 * c, &v, 2);
        }
        for (int c = 0; c < s->t->cnt; c++) {
            int cur = do_state(n, c);
            uint16_t cnt;
            memcpy(&cnt, n->in + s->inOfs + 3 * c, 2);
            if (cur && !n->lastDo[c]) cnt++;
            memcpy(n->in + s->inOfs + 3 * c, &cnt, 2);
        }
    }
    for (int c = 0; c < 32; c++) n->lastDo[c] = (uint8_t)do_state(n, c);
}

/* Resolves a digital channel, global (phys < 0) or local to the slave at phys. */
static int dio(int net, int isDo, int phys, int ch, Net **pn, uint8_t **img, int *ofs, int *bit, int *err)
{
    Net *n = net_of(net, err);
    Slave *s;
    int l = ch;
    *pn = n;
    if (!n) return 0;
    if (phys >= 0) {
        int i = phys_idx(n, phys);
        if (i < 0) return *err = E_SLAVE, 0;
        s = &n->slv[i];
        if (ch < 0 || ch >= (isDo ? s->t->dout : s->t->di)) return *err = E_CHANNEL, 0;
    } else if (!(s = chan_slave(n, isDo, ch, &l))) return *err = E_CHANNEL, 0;
    *img = isDo ? n->out : n->in;
    *ofs = isDo ? s->outOfs : s->inOfs;
    *bit = l;
    return 1;
}

static int dio_get(int net, int isDo, int phys, int ch, int *err)
{
    Net *n; uint8_t *img; int ofs, bit;
    if (!dio(net, isDo, phys, ch, &n, &img, &ofs, &bit, err)) return 0;
    tick(n);
    return bit_get(img, ofs, bit);
}

static int dio_put(int net, int phys, int ch, int v, int *err)
{
    Net *n; uint8_t *img; int ofs, bit;
    if (!dio(net, 1, phys, ch, &n, &img, &ofs, &bit, err)) return *err;
    bit_set(img, ofs, bit, v);
    tick(n);
    return 0;
}

static unsigned dio_get_multi(int net, int isDo, int phys, unsigned first, int count, int *err)
{
    unsigned v = 0;
    if (count > 32) return *err = E_FUNC_ARG, 0;
    for (int i = 0; i < count; i++) {
        v |= (unsigned)dio_get(net, isDo, phys, (int)first + i, err) << i;
        if (*err) return 0;
    }
    return v;
}

static int dio_put_multi(int net, int phys, unsigned first, int count, unsigned mask, int *err)
{
    if (count > 32) return *err = E_FUNC_ARG;
    for (int i = 0; i < count; i++)
        if (dio_put(net, phys, (int)first + i, mask >> i & 1, err)) return *err;
    return 0;
}

int ecdiGetOne(int net, int ch, int *err) { return dio_get(net, 0, -1, ch, err); }
int ecdiGetOne_L(int net, uint16_t phys, int ch, int *err) { return dio_get(net, 0, phys, ch, err); }
int ecdoGetOne(int net, unsigned ch, int *err) { return dio_get(net, 1, -1, (int)ch, err); }
int ecdoGetOne_L(int net, uint16_t phys, int ch, int *err) { return dio_get(net, 1, phys, ch, err); }
int ecdoPutOne(int net, unsigned ch, int v, int *err) { return dio_put(net, -1, (int)ch, v, err); }
int ecdoPutOne_L(int net, uint16_t phys, int ch, int v, int *err) { return dio_put(net, phys, ch, v, err); }
unsigned ecdiGetMulti(int net, unsigned first, uint8_t n, int *err) { return dio_get_multi(net, 0, -1, first, n, err); }
unsigned ecdiGetMulti_L(int net, uint16_t phys, unsigned first, uint8_t n, int *err) { return dio_get_multi(net, 0, phys, first, n, err); }
unsigned ecdoGetMulti(int net, unsigned first, uint8_t n, int *err) { return dio_get_multi(net, 1, -1, first, n, err); }
unsigned ecdoGetMulti_L(int net, uint16_t phys, unsigned first, uint8_t n, int *err) { return dio_get_multi(net, 1, phys, first, n, err); }
int ecdoPutMulti(int net, unsigned first, uint8_t n, unsigned mask, int *err) { return dio_put_multi(net, -1, first, n, mask, err); }
int ecdoPutMulti_L(int net, uint16_t phys, unsigned first, uint8_t n, unsigned mask, int *err) { return dio_put_multi(net, phys, first, n, mask, err); }

/* Logic address of a DI channel: byte offset in the InPDO image and bit index. */
static int di_addr(int net, int ch, int *byte, int *bit, int *err)
{
    Net *n; uint8_t *img; int ofs;
    if (!dio(net, 0, -1, ch, &n, &img, &ofs, bit, err)) return 0;
    *byte = ofs + *bit / 8;
    *bit %= 8;
    return 1;
}

unsigned ecdiGetLogicAddr(int net, unsigned ch, int *err)
{
    int byte, bit;
    return di_addr(net, (int)ch, &byte, &bit, err) ? (unsigned)bit << 16 | (unsigned)byte : 0;
}

unsigned ecdiLogBitAddr_FromGlobalChannel(int net, int ch, int *err)
{
    int byte, bit;
    return di_addr(net, ch, &byte, &bit, err) ? (unsigned)(byte * 8 + bit) : 0;
}

int ecdiLogBitAddr_ToGlobalChannel(int net, unsigned addr, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return -1;
    for (int i = 0; i < n->nslv; i++) {
        Slave *s = &n->slv[i];
        if (s->t->di && addr >= (unsigned)s->inOfs * 8 && addr < (unsigned)(s->inOfs * 8 + s->t->di))
            return s->diCh + (int)addr - s->inOfs * 8;
    }
    *err = E_CHANNEL;
    return -1;
}

/* ---- analog: raw values are mV (or uA), the _F calls use V (or mA) ---- */
static uint8_t *aio(int net, int isAo, unsigned ch, int *err)
{
    int l;
    Net *n = net_of(net, err);
    Slave *s;
    if (!n) return NULL;
    if (!(s = chan_slave(n, isAo ? 3 : 2, (int)ch, &l))) { *err = E_CHANNEL; return NULL; }
    tick(n);
    return isAo ? n->out + s->outOfs + 2 * l : n->in + s->inOfs + 2 * l;
}

static int aio_get(int net, int isAo, unsigned ch, int *err)
{
    int16_t v = 0;
    uint8_t *p = aio(net, isAo, ch, err);
    if (p) memcpy(&v, p, 2);
    return v;
}

static int ao_set(int net, unsigned ch, long v, int *err)
{
    uint8_t *p = aio(net, 1, ch, err);
    if (!p) return *err;
    if (v < -32768 || v > 32767) return *err = E_FUNC_ARG;
    int16_t r = (int16_t)v;
    memcpy(p, &r, 2);
    return 0;
}

double ecaiGetChanVal_I(int net, unsigned ch, int *err) { return aio_get(net, 0, ch, err); }
double ecaiGetChanVal_F(int net, unsigned ch, int *err) { return aio_get(net, 0, ch, err) / 1000.0; }
int ecaoGetOutValue_I(int net, unsigned ch, int *err) { return aio_get(net, 1, ch, err); }
double ecaoGetOutValue_F(int net, unsigned ch, int *err) { return aio_get(net, 1, ch, err) / 1000.0; }
int ecaoSetChanVal_I(int net, unsigned ch, int v, int *err) { return ao_set(net, ch, v, err); }
int ecaoSetChanVal_F(int net, unsigned ch, double v, int *err) { return ao_set(net, ch, lround(v * 1000), err); }

/* ---- net and configuration ---- */
unsigned ecNet_GetCfgSlaveCount(int net, int *err)
{
    Net *n = net_of(net, err);
    return n ? (unsigned)n->nslv : 0;
}

int ecNet_GetVerInfo(int net, TEcFileVerInfo_SDK *sdk, TEcFileVerInfo_WDM *wdm, TEcFileVerInfo_FW *fw, int *err)
{
    if (!net_of(net, err)) return 0;
    sdk->nFwCompResult = sdk->nWdmCompResult = wdm->nFwCompResult = 1;
    fw->Major = 2, fw->Minor = 50, fw->Build = 0, fw->Rev = 0;
    return 1;
}

int ecCfg_GetNetConfig(int net, TEcNetConfig *c, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return *err;
    memset(c, 0, sizeof *c);
    for (int i = 0; i < n->nslv; i++) {
        c->NumDi += n->slv[i].t->di > 0;
        c->NumDo += n->slv[i].t->dout > 0;
        c->NumAi += n->slv[i].t->ai;
        c->NumAo += n->slv[i].t->ao;
    }
    return 0;
}

/* Map type 0 DI, 1 DO: one map per slave. Type 2 AI, 3 AO: one map per channel. */
int ecCfg_GetChanMap(int net, int type, int index, void *buf, int size, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return *err;
    if (type < 0 || type > 3) return *err = E_FUNC_ARG;
    if (size < (type < 2 ? (int)sizeof(TEcDioChanMap) : (int)sizeof(TEcAioChanMap))) return *err = E_BUFFER;
    for (int i = 0, k = 0; i < n->nslv; i++) {
        Slave *s = &n->slv[i];
        int cnt = type == 0 ? s->t->di : type == 1 ? s->t->dout : type == 2 ? s->t->ai : s->t->ao;
        if (!cnt) continue;
        if (type < 2 && k++ == index) {
            TEcDioChanMap m = { i, cnt, type == 0 ? s->diCh : s->doCh };
            memcpy(buf, &m, sizeof m);
            return 0;
        }
        if (type >= 2 && index < k + cnt) {
            TEcAioChanMap m = { i, 0, 0, (type == 2 ? s->aiCh : s->aoCh) + index - k };
            memcpy(buf, &m, sizeof m);
            return 0;
        }
        if (type >= 2) k += cnt;
    }
    return *err = E_FUNC_ARG;
}

int ecCfg_GetSlaveConfig(int net, int idx, TEcSlaveCfg *c, int *err)
{
    Slave *s = slv_idx(net, idx, NULL, err);
    if (!s) return *err;
    memset(c, 0, sizeof *c);
    c->PhysAddr = s->phys;
    c->AliasILValue = s->alias;
    c->VendId = s->t->vend;
    c->ProdCode = s->t->prod;
    c->AxisType = s->t->axisType;
    c->AxisCount = s->t->axisCount;
    c->FMMU[0] = (uint16_t)s->t->outSize;
    c->FMMU[1] = (uint16_t)s->t->inSize;
    return 0;
}

int ecSlv_GetTypeInfo_A(int net, int idx, TEcSlvTypeInfo *ti, int *err)
{
    Slave *s = slv_idx(net, idx, NULL, err);
    if (!s) return *err;
    ti->Di = s->t->di, ti->Do = s->t->dout, ti->Ai = s->t->ai, ti->Ao = s->t->ao;
    return 0;
}

int ecSlv_PhysAddr2SlvIdx(int net, uint16_t phys, int *err)
{
    Net *n;
    Slave *s = slv_phys(net, phys, &n, err);
    return s ? (int)(s - n->slv) : -1;
}

static void *pdo(int net, uint16_t phys, int section, int isOut, int *err)
{
    Net *n;
    Slave *s = slv_phys(net, phys, &n, err);
    if (!s) return NULL;
    if (section != 0) { *err = -80; return NULL; }
    tick(n);
    return isOut ? n->out + s->outOfs : n->in + s->inOfs;
}

void *ecSlv_InPDO_GetBufPtr(int net, uint16_t phys, int section, int *err) { return pdo(net, phys, section, 0, err); }
void *ecSlv_OutPDO_GetBufPtr(int net, uint16_t phys, int section, int *err) { return pdo(net, phys, section, 1, err); }

/* ---- CoE SDO, EEPROM, registers ---- */
static int sdo_rw(Slave *s, int idx, int sub, int size, void *buf, int wr, int *err)
{
    if (!s) return *err;
    if (size < 1 || size > 64) return *err = E_FUNC_ARG;
    LOCK(dmx);
    SdoObj *o = sdo_find(s, idx, sub, wr);
    if (o && wr) {
        memset(o->data, 0, sizeof o->data);
        memcpy(o->data, buf, (size_t)size);
        o->len = (uint8_t)size;
    } else if (o) {
        memset(buf, 0, (size_t)size);
        memcpy(buf, o->data, (size_t)(size < o->len ? size : o->len));
    }
    UNLOCK(dmx);
    return *err = o ? 0 : E_SDO_ABORT;
}

#define SDO_A(name, T, wr) int name(int net, int idx, int index, int sub, int compt, int size, T buf, int *err) \
    { return sdo_rw(slv_idx(net, idx, NULL, err), index, sub, size, (void *)buf, wr, err); }
#define SDO_P(name, T, wr) int name(int net, uint16_t phys, int index, int sub, int compt, int size, T buf, int *err) \
    { return sdo_rw(slv_phys(net, phys, NULL, err), index, sub, size, (void *)buf, wr, err); }
SDO_A(ecSlv_ReadCoeSdo_A, int *, 0)
SDO_A(ecSlv_ReadCoeSdo_A_L, int64_t *, 0)
SDO_A(ecSlv_ReadCoeSdo_A_F, float *, 0)
SDO_A(ecSlv_ReadCoeSdo_A_Array, uint8_t *, 0)
SDO_A(ecSlv_ReadCoeSdo_A_Ptr, void **, 0)
SDO_A(ecSlv_WriteCoeSdo_A, int *, 1)
SDO_A(ecSlv_WriteCoeSdo_A_L, int64_t *, 1)
SDO_A(ecSlv_WriteCoeSdo_A_F, float *, 1)
SDO_A(ecSlv_WriteCoeSdo_A_Array, uint8_t *, 1)
SDO_P(ecSlv_ReadCoeSdo, int *, 0)
SDO_P(ecSlv_ReadCoeSdo_F, float *, 0)
SDO_P(ecSlv_ReadCoeSdo_Array, uint8_t *, 0)
SDO_P(ecSlv_WriteCoeSdo, int *, 1)
SDO_P(ecSlv_WriteCoeSdo_F, float *, 1)
SDO_P(ecSlv_WriteCoeSdo_Array, uint8_t *, 1)

/* EEPROM (isReg 0) and ESC registers (isReg 1), 1 to 4 bytes through an int. */
static int mem_rw(Slave *s, int isReg, int addr, int size, int *data, int wr, int *err)
{
    if (!s) return *err;
    uint8_t *m = isReg ? s->reg : s->eepr;
    if (size < 1 || size > 4 || addr < 0 || addr + size > (isReg ? REGS : EEPR)) return *err = E_FUNC_ARG;
    if (wr) memcpy(m + addr, data, (size_t)size);
    else { *data = 0; memcpy(data, m + addr, (size_t)size); }
    return 0;
}

#define MEM_A(name, reg, wr) int name(int net, int idx, int addr, int size, int *data, int *err) \
    { return mem_rw(slv_idx(net, idx, NULL, err), reg, addr, size, data, wr, err); }
#define MEM_P(name, reg, wr) int name(int net, uint16_t phys, int addr, int size, int *data, int *err) \
    { return mem_rw(slv_phys(net, phys, NULL, err), reg, addr, size, data, wr, err); }
MEM_A(ecSlv_ReadEEPR_A, 0, 0)
MEM_A(ecSlv_WriteEEPR_A, 0, 1)
MEM_A(ecSlv_ReadReg_A, 1, 0)
MEM_A(ecSlv_WriteReg_A, 1, 1)
MEM_P(ecSlv_ReadEEPR, 0, 0)
MEM_P(ecSlv_WriteEEPR, 0, 1)
MEM_P(ecSlv_ReadReg, 1, 0)
MEM_P(ecSlv_WriteReg, 1, 1)

/* ---- axes: positions ---- */
static void ix_update(Net *n, int m);

static void update(Net *n, Axis *a)
{
    LOCK(mx);
    if (a->kind == M_PTP || a->kind == M_VEL || a->kind == M_HOME) {
        double d = (now() - a->t0) * a->v;
        if (d < a->dist) a->pos = a->p0 + a->sgn * d;
        else {
            a->pos = a->p0 + a->sgn * a->dist;
            if (a->kind == M_HOME) a->shift += a->pos, a->pos = 0, a->hDone = 1;
            a->kind = M_IDLE;
        }
    } else if (a->kind == M_IX) ix_update(n, a->ixmap);
    if (a->msOn) {
        Axis *m = &n->ax[a->msMaster];
        if (!m->msOn) update(n, m);
        a->pos = a->msBase + a->msRatio * (m->pos - a->msMBase);
    }
    UNLOCK(mx);
}

static double interp(const double *x, const double *y, int cnt, double v)
{
    if (v <= x[0]) return y[0];
    for (int i = 1; i < cnt; i++)
        if (v <= x[i]) return y[i - 1] + (y[i] - y[i - 1]) * (v - x[i - 1]) / (x[i] - x[i - 1]);
    return y[cnt - 1];
}

static double table2d(const Axis *a, double x, double y)
{
    const TEcmPC2DHeader *h = &a->pc2;
    double fx = h->PitchX ? (x - h->OriginX) / h->PitchX : 0, fy = h->PitchY ? (y - h->OriginY) / h->PitchY : 0;
    fx = fmin(fmax(fx, 0), h->NumCols - 1), fy = fmin(fmax(fy, 0), h->NumRows - 1);
    int c = (int)fx, r = (int)fy, c1 = c + 1 < h->NumCols ? c + 1 : c, r1 = r + 1 < h->NumRows ? r + 1 : r;
    double tx = fx - c, ty = fy - r;
    const float *t = a->pc2Tab;
    double top = t[r * PC2 + c] * (1 - tx) + t[r * PC2 + c1] * tx, bot = t[r1 * PC2 + c] * (1 - tx) + t[r1 * PC2 + c1] * tx;
    return top * (1 - ty) + bot * ty;
}

/* Position in units of a source: 0/1 command/feedback, 2/3 the same before correction, 4/5 motor. */
static double pos_units(Net *n, Axis *a, int source)
{
    double p = a->pos * a->unitDist;
    if (source < 4) return p;
    if (a->pcEn && a->pcN > 0) {
        double off[PC1];
        for (int i = 0; i < a->pcN; i++) off[i] = a->pcAct[i] - a->pcRef[i];
        p += interp(a->pcRef, off, a->pcN, p);
    }
    if (a->pc2En && a->pc2.NumRows > 0 && a->pc2.NumCols > 0) {
        int x = a->pc2.AxisX, y = a->pc2.AxisY;
        if (x >= 0 && x < n->nax && y >= 0 && y < n->nax) {
            update(n, &n->ax[x]);
            update(n, &n->ax[y]);
            p += table2d(a, n->ax[x].pos * n->ax[x].unitDist, n->ax[y].pos * n->ax[y].unitDist);
        }
    }
    return p;
}

/* ---- axes: starting and stopping ---- */
static int can_move(Net *n, Axis *a)
{
    if (n->semg) return E_SEMG;
    if (a->alarm) return E_ALARM;
    if (!a->svon && !a->mio[MIO_SVOFF_MOVE]) return E_SVOFF;
    if (a->kind != M_IDLE || a->msOn) return E_BUSY;
    return 0;
}

static int start(Net *n, Axis *a, double target, double unitsPerSec, int kind, int *err)
{
    if ((*err = can_move(n, a))) return *err;
    double v = unitsPerSec / a->unitDist;
    if (!(v > 0)) return *err = E_SPEED;
    if (a->slEn && kind != M_HOME) target = fmin(fmax(target, a->slN / a->unitDist), a->slP / a->unitDist);
    a->p0 = a->pos;
    a->dist = fabs(target - a->pos);
    a->sgn = target >= a->pos ? 1 : -1;
    a->v = v;
    a->t0 = now();
    a->kind = kind;
    return 0;
}

static void halt(Net *n, Axis *a)
{
    update(n, a);
    if (a->kind == M_IX) {
        for (int k = 0; k < n->map[a->ixmap].n; k++) n->ax[n->map[a->ixmap].ax[k]].kind = M_IDLE;
        n->ix[a->ixmap].active = 0;
    }
    a->kind = M_IDLE;
}

static void wait_idle(Net *n, Axis *a)
{
    for (update(n, a); a->kind != M_IDLE; update(n, a)) usleep(1000);
}

static int move(int net, int ax, double target, int relative, int wait, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    double t = (relative ? a->pos * a->unitDist + target : target) / a->unitDist;
    if (!start(n, a, t, a->work * a->ratio, M_PTP, err) && wait) wait_idle(n, a);
    return *err;
}

int ecmSxMot_Move(int net, int ax, double d, int *err) { return move(net, ax, d, 1, 1, err); }
int ecmSxMot_Move_NB(int net, int ax, double d, int *err) { return move(net, ax, d, 1, 0, err); }
int ecmSxMot_MoveStart(int net, int ax, double d, int *err) { return move(net, ax, d, 1, 0, err); }
int ecmSxMot_MoveTo(int net, int ax, double p, int *err) { return move(net, ax, p, 0, 1, err); }
int ecmSxMot_MoveTo_NB(int net, int ax, double p, int *err) { return move(net, ax, p, 0, 0, err); }
int ecmSxMot_MoveToStart(int net, int ax, double p, int *err) { return move(net, ax, p, 0, 0, err); }

int ecmSxMot_VMoveStart(int net, int ax, int dir, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    return a ? start(n, a, dir ? INFINITY : -INFINITY, a->work * a->ratio, M_VEL, err) : *err;
}

int ecmSxMot_Stop(int net, int ax, int isDecel, int isWait, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (a) halt(n, a);
    return *err;
}

int ecmSxMot_OverrideSpeed(int net, int ax, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    if (a->kind == M_PTP || a->kind == M_VEL) {
        double v = a->work * a->ratio / a->unitDist;
        if (!(v > 0)) return *err = E_SPEED;
        a->dist -= fabs(a->pos - a->p0);
        a->p0 = a->pos, a->v = v, a->t0 = now();
    }
    return 0;
}

/* ---- multi-axis ---- */
static int mx_check(Net *n, int cnt, const int *axes, int *err)
{
    if (cnt < 1 || cnt > MAX_AX) return *err = E_NUMAXIS;
    for (int i = 0; i < cnt; i++) {
        if (axes[i] < 0 || axes[i] >= n->nax) return *err = E_CHANNEL;
        update(n, &n->ax[axes[i]]);
        if ((*err = can_move(n, &n->ax[axes[i]]))) return *err;
    }
    return 0;
}

static int mx_move(int net, int cnt, const int *axes, const double *v, int relative, int *err)
{
    Net *n = net_of(net, err);
    if (!n || mx_check(n, cnt, axes, err)) return *err;
    for (int i = 0; i < cnt && !*err; i++) move(net, axes[i], v[i], relative, 0, err);
    return *err;
}

int ecmMxMot_MoveStart(int net, int cnt, int *axes, double *d, int *err) { return mx_move(net, cnt, axes, d, 1, err); }
int ecmMxMot_MoveToStart(int net, int cnt, int *axes, double *p, int *err) { return mx_move(net, cnt, axes, p, 0, err); }

int ecmMxMot_VMoveStart(int net, int cnt, int *axes, int *dirs, int *err)
{
    Net *n = net_of(net, err);
    if (!n || mx_check(n, cnt, axes, err)) return *err;
    for (int i = 0; i < cnt && !*err; i++) ecmSxMot_VMoveStart(net, axes[i], dirs[i], err);
    return *err;
}

int ecmMxMot_Stop(int net, int cnt, int *axes, int isDecel, int isWait, int *err)
{
    for (int i = 0; i < cnt; i++) if (ecmSxMot_Stop(net, axes[i], isDecel, isWait, err)) break;
    return *err;
}

int ecmMxSt_IsBusy(int net, int cnt, int *axes, int *err)
{
    int busy = 0;
    for (int i = 0; i < cnt; i++) {
        Axis *a = ax_of(net, axes[i], NULL, err);
        if (!a) return 0;
        busy |= a->kind != M_IDLE;
    }
    return busy;
}

/* ---- interpolation: maps 0..15, the first two mapped axes form the arc plane ---- */
static void lm_poll(Net *n);
static __thread int inList;            /* set while a list starts one of its steps */

static IxMap *map_of(int net, int m, Net **pn, int *err)
{
    Net *n = net_of(net, err);
    *pn = n;
    if (!n) return NULL;
    if (m < 0 || m >= NMAP) { *err = E_IXMAP; return NULL; }
    lm_poll(n);
    return &n->map[m];
}

int ecmIxCfg_MapAxes(int net, int m, int cnt, int *axes, int *err)
{
    Net *n;
    IxMap *p = map_of(net, m, &n, err);
    if (!p) return *err;
    if (cnt < 1 || cnt > MAX_AX) return *err = E_NUMAXIS;
    for (int i = 0; i < cnt; i++) if (axes[i] < 0 || axes[i] >= n->nax) return *err = E_CHANNEL;
    p->n = cnt;
    memcpy(p->ax, axes, sizeof(int) * (size_t)cnt);
    return 0;
}

int ecmIxCfg_UnmapAxes(int net, int m, int *err)
{
    Net *n;
    IxMap *p = map_of(net, m, &n, err);
    if (p) p->n = 0;
    return *err;
}

int ecmIxCfg_SetSpeedPatt(int net, int m, int vec, int mode, double ini, double end, double work, double acc, double dec, int *err)
{
    Net *n;
    IxMap *p = map_of(net, m, &n, err);
    if (!p) return *err;
    if (!(work > 0)) return *err = E_SPEED;
    LOCK(mx);
    p->s = (IxSpd){ vec, mode, ini, end, work, acc, dec };
    UNLOCK(mx);
    return 0;
}

int ecmIxCfg_GetSpeedPatt(int net, int m, int *vec, int *mode, double *ini, double *end, double *work, double *acc, double *dec, int *err)
{
    Net *n;
    IxMap *p = map_of(net, m, &n, err);
    if (!p) return *err;
    LOCK(mx);
    *vec = p->s.vec, *mode = p->s.mode, *ini = p->s.ini, *end = p->s.end, *work = p->s.work, *acc = p->s.acc, *dec = p->s.dec;
    UNLOCK(mx);
    return 0;
}

static void ix_update(Net *n, int m)
{
    IxMove *x = &n->ix[m];
    IxMap *p = &n->map[m];
    LOCK(mx);
    double s = x->active ? (x->dur > 0 ? fmin(1, (now() - x->t0) / x->dur) : 1) : 0;
    for (int k = 0; x->active && k < p->n; k++) {
        Axis *a = &n->ax[p->ax[k]];
        double u = x->p0[k] + (x->p1[k] - x->p0[k]) * s;
        if (x->arc && k < 2) u = k == 0 ? x->cx + x->r * cos(x->a0 + x->sweep * s) : x->cy + x->r * sin(x->a0 + x->sweep * s);
        a->pos = s < 1 ? u / a->unitDist : x->p1[k] / a->unitDist;
        if (s >= 1) a->kind = M_IDLE;
    }
    if (s >= 1) x->active = 0;
    UNLOCK(mx);
}

/* While a list whose axis mask holds all axes of map m is begun, a move of m is queued there:
   returns 1 (and the queue's error) instead of moving. */
static int lm_push(Net *n, LmMap *l, int op, int m, int rel, int dir, const double *a, int na);

static int lm_capture(int net, int m, int op, int rel, int dir, const double *a, int na, int *err)
{
    int e, found = 0;
    Net *n = net_of(net, &e);
    if (!n || inList || m < 0 || m >= NMAP) return 0;
    LOCK(mx);
    unsigned mask = 0;
    for (int k = 0; k < n->map[m].n; k++) mask |= 1u << n->map[m].ax[k];
    for (int i = 0; i < NMAP && !found; i++)
        if (n->lm[i].begun && mask && (n->lm[i].mask1 & mask) == mask)
            found = 1, *err = lm_push(n, &n->lm[i], op, m, rel, dir, a, na);
    UNLOCK(mx);
    return found;
}

/* Prepares a move of map m: p0 is the start, the caller fills p1 (and the arc). */
static IxMove *ix_begin(int net, int m, Net **pn, int minAxes, int *err)
{
    IxMap *p = map_of(net, m, pn, err);
    if (!p) return NULL;
    if (p->n < minAxes || p->n == 0) { *err = E_IX_AXES; return NULL; }
    if (!(p->s.work > 0)) { *err = E_SPEED; return NULL; }
    for (int k = 0; k < p->n; k++) {
        Axis *a = &(*pn)->ax[p->ax[k]];
        update(*pn, a);
        if ((*err = can_move(*pn, a))) return NULL;
    }
    IxMove *x = &(*pn)->ix[m];
    memset(x, 0, sizeof *x);
    for (int k = 0; k < p->n; k++) x->p0[k] = x->p1[k] = (*pn)->ax[p->ax[k]].pos * (*pn)->ax[p->ax[k]].unitDist;
    return x;
}

static int ix_go(Net *n, int m, int *err)
{
    IxMove *x = &n->ix[m];
    IxMap *p = &n->map[m];
    double lin = 0;
    for (int k = x->arc ? 2 : 0; k < p->n; k++) lin += (x->p1[k] - x->p0[k]) * (x->p1[k] - x->p0[k]);
    x->dur = (x->arc ? hypot(fabs(x->sweep) * x->r, sqrt(lin)) : sqrt(lin)) / p->s.work;
    x->t0 = now();
    x->active = 1;
    for (int k = 0; k < p->n; k++) n->ax[p->ax[k]].kind = M_IX, n->ax[p->ax[k]].ixmap = m;
    return *err = 0;
}

/* A blocking call waits for the move outside the lock. */
static int ix_wait(int net, int m, int wait, int *err)
{
    int e;
    Net *n = net_of(net, &e);
    if (n && !*err && wait) wait_idle(n, &n->ax[n->map[m].ax[0]]);
    return *err;
}

static int ix_line(int net, int m, const double *v, int relative, int wait, int *err)
{
    Net *n;
    if (lm_capture(net, m, OP_LINE, relative, 0, v, MAX_AX, err)) return *err;
    LOCK(mx);
    IxMove *x = ix_begin(net, m, &n, 1, err);
    for (int k = 0; x && k < n->map[m].n; k++) x->p1[k] = relative ? x->p0[k] + v[k] : v[k];
    if (x) ix_go(n, m, err);
    UNLOCK(mx);
    return ix_wait(net, m, wait, err);
}

int ecmIxMot_Line(int net, int m, double *d, int *err) { return ix_line(net, m, d, 1, 1, err); }
int ecmIxMot_LineStart(int net, int m, double *d, int *err) { return ix_line(net, m, d, 1, 0, err); }
int ecmIxMot_LineTo(int net, int m, double *p, int *err) { return ix_line(net, m, p, 0, 1, err); }
int ecmIxMot_LineToStart(int net, int m, double *p, int *err) { return ix_line(net, m, p, 0, 0, err); }

/* Arc around (cx, cy) from the current point, turning sweep radians (positive counter-clockwise). */
static int ix_arc(int net, int m, double cx, double cy, int relative, double sweep, int *err)
{
    Net *n;
    IxMove *x = ix_begin(net, m, &n, 2, err);
    if (!x) return *err;
    if (relative) cx += x->p0[0], cy += x->p0[1];
    x->arc = 1, x->cx = cx, x->cy = cy;
    x->r = hypot(x->p0[0] - cx, x->p0[1] - cy);
    x->a0 = atan2(x->p0[1] - cy, x->p0[0] - cx);
    x->sweep = sweep;
    x->p1[0] = cx + x->r * cos(x->a0 + sweep);
    x->p1[1] = cy + x->r * sin(x->a0 + sweep);
    return ix_go(n, m, err);
}

static double rad(double deg) { return deg * M_PI / 180; }

/* Sweep from angle a0 to angle a1 in a direction (ccw 1 or 0); equal angles make a full circle. */
static double sweep_to(double a0, double a1, int ccw)
{
    double s = fmod(a1 - a0, 2 * M_PI);
    if (ccw) { if (s <= 1e-12) s += 2 * M_PI; }
    else if (s >= -1e-12) s -= 2 * M_PI;
    return s;
}

static int arc_ang(int net, int m, double cx, double cy, double ang, int relative, int wait, int *err)
{
    double a[] = { cx, cy, ang };
    if (lm_capture(net, m, OP_ARC_ANG, relative, 0, a, 3, err)) return *err;
    LOCK(mx);
    ix_arc(net, m, cx, cy, relative, rad(ang), err);
    UNLOCK(mx);
    return ix_wait(net, m, wait, err);
}

/* Current point of the first two axes of map m, in units. */
static void plane(int net, int m, double p[2])
{
    int e;
    Net *n = net_of(net, &e);
    p[0] = p[1] = 0;
    if (n && m >= 0 && m < NMAP && n->map[m].n >= 2)
        for (int k = 0; k < 2; k++) {
            Axis *a = &n->ax[n->map[m].ax[k]];
            update(n, a);
            p[k] = a->pos * a->unitDist;
        }
}

/* direction 0 clockwise, 1 counter-clockwise; the end point is given absolute or relative. */
static int arc_pos(int net, int m, double cx, double cy, double ex, double ey, int dir, int relative, int wait, int *err)
{
    double p[2], a[] = { cx, cy, ex, ey };
    if (lm_capture(net, m, OP_ARC_POS, relative, dir, a, 4, err)) return *err;
    LOCK(mx);
    plane(net, m, p);
    if (relative) cx += p[0], cy += p[1], ex += p[0], ey += p[1];
    ix_arc(net, m, cx, cy, 0, sweep_to(atan2(p[1] - cy, p[0] - cx), atan2(ey - cy, ex - cx), dir), err);
    UNLOCK(mx);
    return ix_wait(net, m, wait, err);
}

/* Arc through the current point, P2 and P3; endAngle 0 ends at P3, otherwise turns that angle. */
static int arc_3p(int net, int m, double x2, double y2, double x3, double y3, double ang, int relative, int wait, int *err)
{
    double p[2], a[] = { x2, y2, x3, y3, ang };
    if (lm_capture(net, m, OP_ARC_3P, relative, 0, a, 5, err)) return *err;
    LOCK(mx);
    plane(net, m, p);
    if (relative) x2 += p[0], y2 += p[1], x3 += p[0], y3 += p[1];
    double d = 2 * (p[0] * (y2 - y3) + x2 * (y3 - p[1]) + x3 * (p[1] - y2));
    if (fabs(d) < 1e-12) *err = E_FUNC_ARG;
    else {
        double s1 = p[0] * p[0] + p[1] * p[1], s2 = x2 * x2 + y2 * y2, s3 = x3 * x3 + y3 * y3;
        double cx = (s1 * (y2 - y3) + s2 * (y3 - p[1]) + s3 * (p[1] - y2)) / d;
        double cy = (s1 * (x3 - x2) + s2 * (p[0] - x3) + s3 * (x2 - p[0])) / d;
        int ccw = d > 0;
        double s = ang != 0 ? (ccw ? 1 : -1) * fabs(rad(ang)) : sweep_to(atan2(p[1] - cy, p[0] - cx), atan2(y3 - cy, x3 - cx), ccw);
        ix_arc(net, m, cx, cy, 0, s, err);
    }
    UNLOCK(mx);
    return ix_wait(net, m, wait, err);
}

int ecmIxMot_ArcAng_A_NB(int net, int m, double cx, double cy, double a, int *err) { return arc_ang(net, m, cx, cy, a, 0, 0, err); }
int ecmIxMot_ArcAng_A_Start(int net, int m, double cx, double cy, double a, int *err) { return arc_ang(net, m, cx, cy, a, 0, 0, err); }
int ecmIxMot_ArcAng_R_NB(int net, int m, double cx, double cy, double a, int *err) { return arc_ang(net, m, cx, cy, a, 1, 0, err); }
int ecmIxMot_ArcAng_R_Start(int net, int m, double cx, double cy, double a, int *err) { return arc_ang(net, m, cx, cy, a, 1, 0, err); }
int ecmIxMot_ArcPos_A_NB(int net, int m, double cx, double cy, double ex, double ey, int dir, int *err) { return arc_pos(net, m, cx, cy, ex, ey, dir, 0, 0, err); }
int ecmIxMot_ArcPos_A_Start(int net, int m, double cx, double cy, double ex, double ey, int dir, int *err) { return arc_pos(net, m, cx, cy, ex, ey, dir, 0, 0, err); }
int ecmIxMot_ArcPos_R_NB(int net, int m, double cx, double cy, double ex, double ey, int dir, int *err) { return arc_pos(net, m, cx, cy, ex, ey, dir, 1, 0, err); }
int ecmIxMot_ArcPos_R_Start(int net, int m, double cx, double cy, double ex, double ey, int dir, int *err) { return arc_pos(net, m, cx, cy, ex, ey, dir, 1, 0, err); }
int ecmIxMot_Arc3P_A_NB(int net, int m, double x2, double y2, double x3, double y3, double a, int *err) { return arc_3p(net, m, x2, y2, x3, y3, a, 0, 0, err); }
int ecmIxMot_Arc3P_A_Start(int net, int m, double x2, double y2, double x3, double y3, double a, int *err) { return arc_3p(net, m, x2, y2, x3, y3, a, 0, 0, err); }
int ecmIxMot_Arc3P_R_NB(int net, int m, double x2, double y2, double x3, double y3, double a, int *err) { return arc_3p(net, m, x2, y2, x3, y3, a, 1, 0, err); }
int ecmIxMot_Arc3P_R_Start(int net, int m, double x2, double y2, double x3, double y3, double a, int *err) { return arc_3p(net, m, x2, y2, x3, y3, a, 1, 0, err); }

static void ix_halt(Net *n, int m)
{
    LOCK(mx);
    ix_update(n, m);
    for (int k = 0; n->ix[m].active && k < n->map[m].n; k++) n->ax[n->map[m].ax[k]].kind = M_IDLE;
    n->ix[m].active = 0;
    UNLOCK(mx);
}

int ecmIxMot_Stop(int net, int m, int isDecel, int isWait, int *err)
{
    Net *n;
    if (map_of(net, m, &n, err)) ix_halt(n, m);
    return *err;
}

int ecmIxSt_IsBusy(int net, int m, int *err)
{
    Net *n;
    if (!map_of(net, m, &n, err)) return 0;
    ix_update(n, m);
    return n->ix[m].active;
}

/* ---- single-axis status ---- */
double ecmSxSt_GetPosition(int net, int ax, int source, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (a && (source < 0 || source > 5)) *err = E_FUNC_ARG;
    return a && !*err ? pos_units(n, a, source) : 0;
}

int ecmSxSt_GetCount(int net, int ax, int source, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (a && (source < 0 || source > 5)) *err = E_FUNC_ARG;
    return a && !*err ? (int)lround(pos_units(n, a, source) / a->unitDist) : 0;
}

static int set_pos(int net, int ax, double pulses, int isUnits, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    if (a->kind != M_IDLE) return *err = E_BUSY;
    a->shift += a->pos;
    a->pos = isUnits ? pulses / a->unitDist : pulses;
    a->shift -= a->pos;
    return 0;
}

int ecmSxSt_SetPosition(int net, int ax, double p, int *err) { return set_pos(net, ax, p, 1, err); }
int ecmSxSt_SetCount(int net, int ax, int c, int *err) { return set_pos(net, ax, c, 0, err); }

double ecmSxSt_GetCurSpeed(int net, int ax, int source, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    return a && (a->kind == M_PTP || a->kind == M_VEL || a->kind == M_HOME) ? a->sgn * a->v * a->unitDist : 0;
}

int ecmSxSt_IsBusy(int net, int ax, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    return a ? a->kind != M_IDLE : 0;
}

int ecmSxSt_GetMotState(int net, int ax, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    return !a ? 0 : a->kind == M_IDLE && a->autoTorq ? M_POS_CORR : a->kind;
}

/* Bits as Item.MioState_S_Ecat: ALM INP SVON RDY ELP ELN ORG EZ SD STP EMG HOME_DONE BUSY SWLP SWLN. */
uint16_t ecmSxSt_GetFlags(int net, int ax, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return 0;
    double u = a->pos * a->unitDist;
    int busy = a->kind != M_IDLE;
    return (uint16_t)(a->alarm | (a->svon && !busy) << 1 | a->svon << 2 | !a->alarm << 3
        | (fabs(a->pos + a->shift - HOME_SENSOR) < 0.5) << 6 | n->semg << 10 | a->hDone << 11 | busy << 12
        | (a->slEn && u >= a->slP) << 13 | (a->slEn && u <= a->slN) << 14);
}

/* Drive inputs: bits 1 and 2 show the armed touch probes. */
uint16_t ecmSxSt_GetDI(int net, int ax, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    return a ? (uint16_t)((a->probe[0] & 1) << 1 | (a->probe[1] & 1) << 2) : 0;
}

double ecmSxSt_GetCurTorque(int net, int ax, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    return a && a->svon ? a->targTorq : 0;
}

/* ---- servo, alarm, emergency ---- */
int ecmSxCtl_SetSvon(int net, int ax, int on, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    if (!on) halt(n, a);
    a->svon = on != 0;
    return 0;
}

int ecmSxCtl_GetSvon(int net, int ax, int *err) { Axis *a = ax_of(net, ax, NULL, err); return a ? a->svon : 0; }
int ecmSxCtl_ResetAlm(int net, int ax, int *err) { Axis *a = ax_of(net, ax, NULL, err); if (a) a->alarm = 0; return *err; }

int ecmSEMG_SetState(int net, int on, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return *err;
    if (on) for (int i = 0; i < n->nax; i++) halt(n, &n->ax[i]);
    n->semg = on != 0;
    return 0;
}

int ecmSEMG_GetState(int net, int *err) { Net *n = net_of(net, err); return n ? n->semg : 0; }
int ecmSEMG_SetStopMode(int net, int decel, int *err) { Net *n = net_of(net, err); if (n) n->semgDecel = decel != 0; return *err; }
int ecmSEMG_GetStopMode(int net, int *err) { Net *n = net_of(net, err); return n ? n->semgDecel : 0; }

/* Firmware reset: motion stops, servos go off, alarms, emergency and list motion clear. */
int ecNet_FwReset(int net, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return 0;
    for (int i = 0; i < n->nax; i++) halt(n, &n->ax[i]), n->ax[i].svon = n->ax[i].alarm = 0;
    n->semg = 0;
    memset(n->lm, 0, sizeof n->lm);
    return 1;
}

/* ---- single-axis configuration: plain values the getters return ---- */
#define AX_GET(T, name, expr) T name(int net, int ax, int *err) \
    { Axis *a = ax_of(net, ax, NULL, err); return a ? (T)(expr) : 0; }
#define AX_SET(name, T, stmt) int name(int net, int ax, T v, int *err) \
    { Axis *a = ax_of(net, ax, NULL, err); if (a) { stmt; } return *err; }
#define CHECK(cond, code) if (!(cond)) { *err = code; return *err; }

AX_SET(ecmSxCfg_SetUnitDist, double, CHECK(v > 0, E_PARAM) a->unitDist = v)
AX_GET(double, ecmSxCfg_GetUnitDist, a->unitDist)
AX_SET(ecmSxCfg_SetUnitSpeed, double, CHECK(v > 0, E_PARAM) a->unitSpeed = v)
AX_GET(double, ecmSxCfg_GetUnitSpeed, a->unitSpeed)
AX_SET(ecmSxCfg_SetJerkRatio, double, CHECK(v >= 0 && v <= 1, E_PARAM) a->jerk = v)
AX_GET(double, ecmSxCfg_GetJerkRatio, a->jerk)
AX_SET(ecmSxCfg_SetSpeedRatio, double, CHECK(v > 0, E_PARAM) a->ratio = v)
AX_GET(double, ecmSxCfg_GetSpeedRatio, a->ratio)
AX_SET(ecmSxCfg_SetRdpOffset, double, a->rdp = v)
AX_GET(double, ecmSxCfg_GetRdpOffset, a->rdp)
AX_SET(ecmSxCfg_SetOperMode, int, CHECK(v >= 8 && v <= 10, E_FUNC_ARG) a->operMode = v)
AX_GET(int, ecmSxCfg_GetOperMode, a->operMode)
AX_SET(ecmSxCfg_SetMaxProfSpdOfCT, int, a->maxProfSpd = v)
AX_GET(int, ecmSxCfg_GetMaxProfSpdOfCT, a->maxProfSpd)
AX_SET(ecmSxCfg_SetMaxSpdOfCT, unsigned, a->maxSpd = v)
AX_GET(unsigned, ecmSxCfg_GetMaxSpdOfCT, a->maxSpd)
AX_SET(ecmSxMot_SetTargVel, int, a->targVel = v)
AX_GET(int, ecmSxMot_GetTargVel, a->targVel)
AX_SET(ecmSxMot_SetTargTorq, int, a->targTorq = v)
AX_SET(ecmSxCfg_Ring_SetEnable, int, a->ringEn = v != 0)
AX_GET(int, ecmSxCfg_Ring_GetEnable, a->ringEn)
AX_SET(ecmSxCfg_Ring_SetDirMode, int, a->ringDir = v)
AX_GET(int, ecmSxCfg_Ring_GetDirMode, a->ringDir)
AX_SET(ecmSxCfg_Ring_SetPosRange, int, CHECK(v > 0, E_PARAM) a->ringRange = v)
AX_GET(int, ecmSxCfg_Ring_GetPosRange, a->ringRange)
AX_SET(ecmSxCfg_ExtStop_SetEnable, int, a->esEn = v != 0)
AX_GET(int, ecmSxCfg_ExtStop_GetEnable, a->esEn)
AX_SET(ecmSxCfg_ExtStop_SetOfsDistMode, int, a->esOfsMode = v != 0)
AX_GET(int, ecmSxCfg_ExtStop_GetOfsDistMode, a->esOfsMode)
AX_SET(ecmSxSD_SetEnable, int, a->sdEn = v != 0)
AX_GET(int, ecmSxSD_GetEnable, a->sdEn)
AX_SET(ecmSxSD_SetLatchMode, int, a->sdLatch = v != 0)
AX_GET(int, ecmSxSD_GetLatchMode, a->sdLatch)
AX_SET(ecmSxSD_SetSpeed, double, CHECK(v >= 0, E_SPEED) a->sdSpeed = v)
AX_GET(double, ecmSxSD_GetSpeed, a->sdSpeed)
AX_SET(ecmHomeCfg_SetMode, int, a->hMode = v)
AX_GET(int, ecmHomeCfg_GetMode, a->hMode)
AX_SET(ecmHomeCfg_SetOffset, double, a->hOfs = v)
AX_GET(double, ecmHomeCfg_GetOffset, a->hOfs)
AX_SET(ecmSxDO_PutMulti, int, a->doBits = v)
AX_GET(int, ecmSxDO_GetMulti, a->doBits)
AX_SET(ecmSxCfg_PosCorr_SetEnable, int, a->pcEn = v != 0)
AX_GET(int, ecmSxCfg_PosCorr_GetEnable, a->pcEn)
AX_SET(ecmSxCfg_PosCorr2D_SetEnable, int, a->pc2En = v != 0)
AX_GET(int, ecmSxCfg_PosCorr2D_GetEnable, a->pc2En)
AX_SET(ecmSxCfg_PosCorr_SetTableSize, int, CHECK(v >= 0 && v <= PC1, E_FUNC_ARG) a->pcN = v)
AX_GET(int, ecmSxCfg_PosCorr_GetTableSize, a->pcN)
int ecmSxCfg_PosCorr_ClearTable(int net, int ax, int *err) { Axis *a = ax_of(net, ax, NULL, err); if (a) a->pcN = 0; return *err; }

int ecmSxCfg_PosCorr2D_Reset(int net, int ax, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) memset(&a->pc2, 0, sizeof a->pc2), a->pc2En = 0;
    return *err;
}

int ecmSxCfg_SetMioProp(int net, int ax, int id, int v, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(id >= 0 && id < 8, E_FUNC_ARG)
    a->mio[id] = v;
    return 0;
}

int ecmSxCfg_GetMioProp(int net, int ax, int id, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a && (id < 0 || id >= 8)) *err = E_FUNC_ARG;
    return a && !*err ? a->mio[id] : 0;
}

int ecmSxCfg_SetSpeedPatt(int net, int ax, int mode, double ini, double end, double work, double acc, double dec, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(work > 0 && acc > 0 && dec > 0, E_SPEED)
    a->spdMode = mode, a->ini = ini, a->end = end, a->work = work, a->acc = acc, a->dec = dec;
    return 0;
}

int ecmSxCfg_GetSpeedPatt(int net, int ax, int *mode, double *ini, double *end, double *work, double *acc, double *dec, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *mode = a->spdMode, *ini = a->ini, *end = a->end, *work = a->work, *acc = a->acc, *dec = a->dec;
    return *err;
}

/* The time form gives acceleration and deceleration as the time from the initial speed to the work speed. */
int ecmSxCfg_SetSpeedPatt_Time(int net, int ax, int mode, double ini, double end, double work, double accT, double decT, int *err)
{
    if (!(accT > 0 && decT > 0)) return ax_of(net, ax, NULL, err) ? (*err = E_SPEED) : *err;
    return ecmSxCfg_SetSpeedPatt(net, ax, mode, ini, end, work, (work - ini) / accT, (work - end) / decT, err);
}

int ecmSxCfg_GetSpeedPatt_Time(int net, int ax, int *mode, double *ini, double *end, double *work, double *accT, double *decT, int *err)
{
    double acc, dec;
    if (!ecmSxCfg_GetSpeedPatt(net, ax, mode, ini, end, work, &acc, &dec, err))
        *accT = (*work - *ini) / acc, *decT = (*work - *end) / dec;
    return *err;
}

int ecmSxCfg_SetSoftLimit(int net, int ax, int en, double n, double p, int stopMode, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(!en || n < p, E_PARAM)
    a->slEn = en != 0, a->slN = n, a->slP = p, a->mio[MIO_SWL_STOP] = stopMode;
    return 0;
}

int ecmSxCfg_GetSoftLimit(int net, int ax, int *en, double *n, double *p, int *stopMode, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *en = a->slEn, *n = a->slN, *p = a->slP, *stopMode = a->mio[MIO_SWL_STOP];
    return *err;
}

int ecmSxCfg_Ring_SetPosRangeEx(int net, int ax, int range, int isAbs, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(range > 0, E_PARAM)
    a->ringRange = range, a->ringAbs = isAbs != 0;
    return 0;
}

int ecmSxCfg_Ring_GetPosRangeEx(int net, int ax, int *isAbs, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return 0;
    *isAbs = a->ringAbs;
    return a->ringRange;
}

int ecmSxCfg_SetMastInp(int net, int ax, int en, double range, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(range >= 0, E_PARAM)
    a->mastInpEn = en != 0, a->mastInpRange = range;
    return 0;
}

int ecmSxCfg_GetMastInp(int net, int ax, int *en, double *range, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *en = a->mastInpEn, *range = a->mastInpRange;
    return *err;
}

int ecmSxCfg_SetSyncOtherEnable(int net, int ax, int en, int oneShot, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) a->syncEn = en != 0, a->syncOneShot = oneShot != 0;
    return *err;
}

int ecmSxCfg_GetSyncOtherEnable(int net, int ax, int *en, int *oneShot, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *en = a->syncEn, *oneShot = a->syncOneShot;
    return *err;
}

int ecmSxCfg_SetSyncOtherEnv(int net, int ax, int ref, int type, int method, double pos, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    CHECK(ref >= 0 && ref < n->nax, E_CHANNEL)
    a->syncRef = ref, a->syncType = type, a->syncMethod = method, a->syncPos = pos;
    return 0;
}

int ecmSxCfg_GetSyncOtherEnv(int net, int ax, int *ref, int *type, int *method, double *pos, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *ref = a->syncRef, *type = a->syncType, *method = a->syncMethod, *pos = a->syncPos;
    return *err;
}

int ecmSxCfg_SetTouchProbeFunc(int net, int ax, uint8_t ch, uint8_t func, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(ch < 2, E_CHANNEL)
    a->probe[ch] = func;
    return 0;
}

int ecmSxCfg_AutoTorq_SetEnable(int net, int ax, int en, int oneShot, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) a->autoTorq = en != 0;
    return *err;
}

/* ExtStop: Env and Env2 address an input by logic address, Env3 by touch-probe channel. */
static int es_set(int net, int ax, const TEcLogicAddr *addr, int ch, int edge, const int *time, const double *dist, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(edge == 0 || edge == 1, E_FUNC_ARG)
    if (addr) a->esAddr = *addr;
    if (ch >= 0) { CHECK(ch < 2, E_CHANNEL) a->esCh = (uint8_t)ch; }
    if (time) a->esOfsTime = *time;
    if (dist) a->esDist = *dist;
    a->esEdge = edge;
    return 0;
}

static int es_get(int net, int ax, TEcLogicAddr *addr, uint8_t *ch, int *edge, int *time, double *dist, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    if (addr) *addr = a->esAddr;
    if (ch) *ch = a->esCh;
    if (time) *time = a->esOfsTime;
    if (dist) *dist = a->esDist;
    *edge = a->esEdge;
    return 0;
}

int ecmSxCfg_ExtStop_SetEnv(int net, int ax, TEcLogicAddr addr, int edge, int time, int *err) { return es_set(net, ax, &addr, -1, edge, &time, NULL, err); }
int ecmSxCfg_ExtStop_SetEnv2(int net, int ax, TEcLogicAddr addr, int edge, double dist, int *err) { return es_set(net, ax, &addr, -1, edge, NULL, &dist, err); }
int ecmSxCfg_ExtStop_SetEnv3(int net, int ax, uint8_t ch, int edge, double dist, int *err) { return es_set(net, ax, NULL, ch, edge, NULL, &dist, err); }
int ecmSxCfg_ExtStop_GetEnv(int net, int ax, TEcLogicAddr *addr, int *edge, int *time, int *err) { return es_get(net, ax, addr, NULL, edge, time, NULL, err); }
int ecmSxCfg_ExtStop_GetEnv2(int net, int ax, TEcLogicAddr *addr, int *edge, double *dist, int *err) { return es_get(net, ax, addr, NULL, edge, NULL, dist, err); }
int ecmSxCfg_ExtStop_GetEnv3(int net, int ax, uint8_t *ch, int *edge, double *dist, int *err) { return es_get(net, ax, NULL, ch, edge, NULL, dist, err); }

int ecmSxSD_SetInputEnv(int net, int ax, unsigned addr, int inv, int filter, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(filter >= 0, E_FUNC_ARG)
    a->sdAddr = addr, a->sdInv = inv != 0, a->sdFilter = filter;
    return 0;
}

int ecmSxSD_GetInputEnv(int net, int ax, unsigned *addr, int *inv, int *filter, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *addr = a->sdAddr, *inv = a->sdInv, *filter = a->sdFilter;
    return *err;
}

int ecmSxSD_SetOffset(int net, int ax, int type, double ofs, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(type == 0 || type == 1, E_FUNC_ARG)
    a->sdOfsType = type, a->sdOfs = ofs;
    return 0;
}

int ecmSxSD_GetOffset(int net, int ax, int *type, double *ofs, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *type = a->sdOfsType, *ofs = a->sdOfs;
    return *err;
}

/* ---- driver digital outputs: 32 per axis, with the logic bit mask kept as set ---- */
int ecmSxDO_PutOne(int net, int ax, int ch, int v, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(ch >= 0 && ch < 32, E_CHANNEL)
    a->doBits = v ? a->doBits | 1 << ch : a->doBits & ~(1 << ch);
    return 0;
}

int ecmSxDO_GetOne(int net, int ax, int ch, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a && (ch < 0 || ch >= 32)) *err = E_CHANNEL;
    return a && !*err ? a->doBits >> ch & 1 : 0;
}

int ecmSxDO_SetBitMask(int net, int ax, int en, int mask, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) a->doMaskEn = en != 0, a->doMask = mask;
    return *err;
}

int ecmSxDO_GetBitMask(int net, int ax, int *en, int *mask, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *en = a->doMaskEn, *mask = a->doMask;
    return *err;
}

/* ---- homing: the axis runs to its home sensor plus the offset, which becomes position 0 ---- */
int ecmHomeCfg_SetOption(int net, int ax, int id, int v, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(id == 0, E_FUNC_ARG)
    a->hOpt = v;
    return 0;
}

int ecmHomeCfg_GetOption(int net, int ax, int id, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a && id != 0) *err = E_FUNC_ARG;
    return a && !*err ? a->hOpt : 0;
}

int ecmHomeCfg_SetSpeedPatt(int net, int ax, int mode, double work, double acc, double dec, double rev, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(work > 0 && rev > 0, E_SPEED)
    a->hSpdMode = mode, a->hWork = work, a->hAcc = acc, a->hDec = dec, a->hRev = rev;
    return 0;
}

int ecmHomeCfg_GetSpeedPatt(int net, int ax, int *mode, double *work, double *acc, double *dec, double *rev, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *mode = a->hSpdMode, *work = a->hWork, *acc = a->hAcc, *dec = a->hDec, *rev = a->hRev;
    return *err;
}

static int home(int net, int ax, int wait, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    a->hDone = 0;
    if (!start(n, a, HOME_SENSOR + a->hOfs / a->unitDist - a->shift, a->hWork, M_HOME, err) && wait) wait_idle(n, a);
    return *err;
}

int ecmHomeMot_Move(int net, int ax, int dir, int *err) { return home(net, ax, 1, err); }
int ecmHomeMot_MoveStart(int net, int ax, int dir, int *err) { return home(net, ax, 0, err); }

int ecmHomeMot_MoveStartAll(int net, int cnt, int *axes, int *offsets, int *err)
{
    Net *n = net_of(net, err);
    if (!n || mx_check(n, cnt, axes, err)) return *err;
    for (int i = 0; i < cnt && !*err; i++) home(net, axes[i], 0, err);
    return *err;
}

int ecmHomeSt_IsBusy(int net, int ax, int *err) { Axis *a = ax_of(net, ax, NULL, err); return a ? a->kind == M_HOME : 0; }

/* Bit 0 homing busy, bit 2 homing complete. */
uint16_t ecmHomeSt_GetFlags(int net, int ax, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    return a ? (uint16_t)((a->kind == M_HOME) | a->hDone << 2) : 0;
}

/* ---- master/slave: a started slave follows its master's travel times the ratio ---- */
int ecmMsCfg_SetSlvEnv(int net, int ax, int master, double ratio, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    CHECK(master >= 0 && master < n->nax && master != ax && n->ax[master].msMaster != ax, E_MAST)
    a->msMaster = master, a->msRatio = ratio;
    return 0;
}

int ecmMsCfg_GetSlvEnv(int net, int ax, int *master, double *ratio, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *master = a->msMaster, *ratio = a->msRatio;
    return *err;
}

int ecmMsCtl_StartSlv(int net, int ax, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    CHECK(a->msMaster >= 0, E_MAST)
    if (a->msOn) return 0;
    if ((*err = can_move(n, a))) return *err;
    update(n, &n->ax[a->msMaster]);
    a->msBase = a->pos, a->msMBase = n->ax[a->msMaster].pos, a->msOn = 1;
    return 0;
}

int ecmMsCtl_StopSlv(int net, int ax, int *err) { Axis *a = ax_of(net, ax, NULL, err); if (a) a->msOn = 0; return *err; }
int ecmMsSt_IsSlvStarted(int net, int ax, int *err) { Axis *a = ax_of(net, ax, NULL, err); return a ? a->msOn : 0; }

/* ---- position correction ---- */
int ecmSxCfg_PosCorr_SetTableData(int net, int ax, int i, double ref, double act, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(i >= 0 && i < a->pcN, E_FUNC_ARG)
    a->pcRef[i] = ref, a->pcAct[i] = act;
    return 0;
}

int ecmSxCfg_PosCorr_GetTableData(int net, int ax, int i, double *ref, double *act, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(i >= 0 && i < a->pcN, E_FUNC_ARG)
    *ref = a->pcRef[i], *act = a->pcAct[i];
    return 0;
}

/* 1-D table file: one "refCmdPos actMotorPos" pair per line (comma or blank separated). */
int ecmSxCfg_PosCorr_SetTableFromFile(int net, int ax, const char *file, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    FILE *f = fopen(file, "r");
    CHECK(f, E_FILE)
    char line[256];
    int cnt = 0;
    while (cnt < PC1 && fgets(line, sizeof line, f))
        if (sscanf(line, "%lf%*[ ,;\t]%lf", &a->pcRef[cnt], &a->pcAct[cnt]) == 2) cnt++;
    fclose(f);
    a->pcN = cnt;
    return 0;
}

int ecmSxCfg_PosCorr2D_SetTableHeader(int net, int ax, TEcmPC2DHeader h, int *err)
{
    Net *n;
    Axis *a = ax_of(net, ax, &n, err);
    if (!a) return *err;
    CHECK(h.NumRows >= 1 && h.NumRows <= PC2 && h.NumCols >= 1 && h.NumCols <= PC2, E_FUNC_ARG)
    CHECK(h.AxisX >= 0 && h.AxisX < n->nax && h.AxisY >= 0 && h.AxisY < n->nax, E_CHANNEL)
    a->pc2 = h;
    memset(a->pc2Tab, 0, sizeof a->pc2Tab);
    return 0;
}

int ecmSxCfg_PosCorr2D_GetTableHeader(int net, int ax, TEcmPC2DHeader *h, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a) *h = a->pc2;
    return *err;
}

int ecmSxCfg_PosCorr2D_SetTableData(int net, int ax, int r, int c, float v, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    CHECK(r >= 0 && r < a->pc2.NumRows && c >= 0 && c < a->pc2.NumCols, E_FUNC_ARG)
    a->pc2Tab[r * PC2 + c] = v;
    return 0;
}

float ecmSxCfg_PosCorr2D_GetTableData(int net, int ax, int r, int c, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (a && !(r >= 0 && r < a->pc2.NumRows && c >= 0 && c < a->pc2.NumCols)) *err = E_FUNC_ARG;
    return a && !*err ? a->pc2Tab[r * PC2 + c] : 0;
}

/* 2-D table file: one table row per line, its column values comma or blank separated. The file
   sets the row and column counts of the header; axes, origin and pitch stay as set. */
int ecmSxCfg_PosCorr2D_SetTableFromFile(int net, int ax, const char *file, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    if (!a) return *err;
    FILE *f = fopen(file, "r");
    CHECK(f, E_FILE)
    char line[4096];
    int rows = 0, cols = 0;
    memset(a->pc2Tab, 0, sizeof a->pc2Tab);
    while (rows < PC2 && fgets(line, sizeof line, f)) {
        int c = 0;
        for (char *p = strtok(line, " ,;\t\r\n"); p && c < PC2; p = strtok(NULL, " ,;\t\r\n"))
            a->pc2Tab[rows * PC2 + c++] = strtof(p, NULL);
        if (c) rows++, cols = c > cols ? c : cols;
    }
    fclose(f);
    CHECK(rows > 0, E_FILE)
    a->pc2.NumRows = rows, a->pc2.NumCols = cols;
    return 0;
}

/* ---- list motion: lists 0..15; while begun they queue the moves of their axes and delays ---- */
static int lm_push(Net *n, LmMap *l, int op, int m, int rel, int dir, const double *a, int na)
{
    if (l->count >= LMQ || (l->depth && l->count >= l->depth)) return E_BUFFER;
    LmItem *it = &l->q[(l->head + l->count++) % LMQ];
    memset(it, 0, sizeof *it);
    it->op = op, it->m = m, it->rel = rel, it->dir = dir, it->stepId = l->stepId, it->tq = now();
    memcpy(it->a, a, sizeof(double) * (size_t)na);
    if (m >= 0) it->s = n->map[m].s;
    return 0;
}

/* Starts a step at time t with the speed pattern it was queued with; the map keeps its own. */
static void lm_start(Net *n, LmMap *l, const LmItem *it, double t)
{
    int err = 0;
    l->run = *it, l->cur = 1, l->end = t + it->a[0] / 1000;
    if (it->op == OP_DELAY) return;
    IxSpd keep = n->map[it->m].s;
    n->map[it->m].s = it->s;
    inList = 1;
    if (it->op == OP_LINE) ix_line(n->id, it->m, it->a, it->rel, 0, &err);
    else if (it->op == OP_ARC_ANG) arc_ang(n->id, it->m, it->a[0], it->a[1], it->a[2], it->rel, 0, &err);
    else if (it->op == OP_ARC_POS) arc_pos(n->id, it->m, it->a[0], it->a[1], it->a[2], it->a[3], it->dir, it->rel, 0, &err);
    else arc_3p(n->id, it->m, it->a[0], it->a[1], it->a[2], it->a[3], it->a[4], it->rel, 0, &err);
    inList = 0;
    n->map[it->m].s = keep;
    if (err) l->cur = l->running = 0;           /* a step that cannot start stops the list */
    else n->ix[it->m].t0 = t;
}

/* Brings the running lists up to now: a finished step hands on to the next queued one, which
   starts when the last one ended (or when it was queued, if later). */
static void lm_poll(Net *n)
{
    if (inList) return;
    LOCK(mx);
    double t = now();
    for (int i = 0; i < NMAP; i++) {
        LmMap *l = &n->lm[i];
        while (l->cur || (l->running && l->count)) {
            if (l->cur && l->run.op == OP_DELAY && l->end > t) break;
            if (l->cur && l->run.op != OP_DELAY) {
                ix_update(n, l->run.m);
                if (n->ix[l->run.m].active) break;
                l->end = n->ix[l->run.m].t0 + n->ix[l->run.m].dur;
            }
            if (l->cur) l->cur = 0, l->last = l->end;
            if (l->stopping) l->running = l->stopping = 0, l->paused = 1;
            if (!l->running || !l->count) break;
            LmItem it = l->q[l->head];
            l->head = (l->head + 1) % LMQ, l->count--;
            lm_start(n, l, &it, fmax(l->last, it.tq));
        }
    }
    UNLOCK(mx);
}

static LmMap *lm_of(int net, int m, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return NULL;
    if (m < 0 || m >= NMAP) { *err = E_LMMAP; return NULL; }
    lm_poll(n);
    return &n->lm[m];
}

/* Step state: 0 idle, 1 paused, 2 a step running, 3 running with every queued step done. */
static int lm_state(const LmMap *l) { return l->cur ? 2 : l->running ? (l->count ? 2 : 3) : l->paused; }

#define LM_DO(name, stmt) int name(int net, int m, int *err) \
    { LmMap *l = lm_of(net, m, err); if (l) { LOCK(mx); stmt; UNLOCK(mx); } return *err; }
LM_DO(ecmLmCtl_End, l->begun = 0)
LM_DO(ecmLmCtl_ClearQue, l->count = 0)

int ecmLmCtl_Begin(int net, int m, unsigned mask1, int mask2, int *err)
{
    LmMap *l = lm_of(net, m, err);
    if (l) LOCK(mx), l->begun = 1, l->mask1 = (int)mask1, l->mask2 = mask2, UNLOCK(mx);
    return *err;
}

int ecmLmCtl_Run(int net, int m, int *err)
{
    LmMap *l = lm_of(net, m, err);
    if (!l) return *err;
    LOCK(mx);
    if (!l->running) l->last = fmax(l->last, now());
    l->running = 1, l->stopping = l->paused = 0;
    UNLOCK(mx);
    return 0;
}

int ecmLmCfg_SetStepId(int net, int m, int id, int *err)
{
    LmMap *l = lm_of(net, m, err);
    if (l) LOCK(mx), l->stepId = id, UNLOCK(mx);
    return *err;
}

int ecmLmSt_GetRemStepCount(int net, int m, int *err) { LmMap *l = lm_of(net, m, err); return l ? l->count : 0; }

int ecmLmCfg_SetQueDepth(int net, int m, int depth, int *err)
{
    LmMap *l = lm_of(net, m, err);
    if (!l) return *err;
    CHECK(depth > 0, E_FUNC_ARG)
    l->depth = depth;
    return 0;
}

int ecmLmCmd_Delay(int net, int m, int ms, int *err)
{
    int e;
    double a = ms;
    LmMap *l = lm_of(net, m, err);
    if (!l) return *err;
    CHECK(ms >= 0, E_FUNC_ARG)
    LOCK(mx);
    *err = l->begun ? lm_push(net_of(net, &e), l, OP_DELAY, -1, 0, 0, &a, 1) : 0;
    UNLOCK(mx);
    return *err;
}

/* Stop: after the running step (comptCur), the list pauses; otherwise the step halts at once. */
int ecmLmCtl_Stop(int net, int m, int comptCur, int decelMs, int *err)
{
    int e;
    LmMap *l = lm_of(net, m, err);
    if (!l) return *err;
    LOCK(mx);
    if (comptCur && l->cur) l->stopping = 1;
    else {
        if (l->cur && l->run.op != OP_DELAY) ix_halt(net_of(net, &e), l->run.m);
        l->paused = comptCur && l->running, l->running = l->cur = l->stopping = 0;
    }
    UNLOCK(mx);
    return 0;
}

int ecmLmSt_GetRunStepInfo(int net, int m, int *cmd, int *param, int *state, int *err)
{
    LmMap *l = lm_of(net, m, err);
    if (l) LOCK(mx), *cmd = l->run.op, *param = l->run.stepId, *state = lm_state(l), UNLOCK(mx);
    return *err;
}

int ecmLmResetAll(int net, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return *err;
    LOCK(mx);
    for (int i = 0; i < NMAP; i++)
        if (n->lm[i].cur && n->lm[i].run.op != OP_DELAY) ix_halt(n, n->lm[i].run.m);
    memset(n->lm, 0, sizeof n->lm);
    UNLOCK(mx);
    return 0;
}

/* ---- axis list ---- */
int ecmGn_GetAxisList(int net, uint8_t *list, int size, int *err)
{
    Net *n = net_of(net, err);
    if (!n) return 0;
    for (int i = 0; i < n->nax && i < size; i++) list[i] = (uint8_t)i;
    return n->nax;
}

int ecmGn_AxisToSlaveIndex(int net, int ax, int *err)
{
    Axis *a = ax_of(net, ax, NULL, err);
    return a ? a->slv : -1;
}

int ecmGn_SlaveIndexToAxis(int net, int idx, int *err)
{
    Net *n;
    if (!slv_idx(net, idx, &n, err)) return -1;
    for (int i = 0; i < n->nax; i++) if (n->ax[i].slv == idx) return i;
    *err = E_CHANNEL;
    return -1;
}
