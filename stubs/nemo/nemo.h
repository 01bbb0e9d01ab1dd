/* Stand-in for the NEMO-family motion drivers MLink2.dll, MLink3.dll, RTEX.dll and SSCNET3.dll
 * (src/<Bus>/SafeNativeMethods.cs): the state shared by nemo.c and the bus files.
 * A board is a network of 32 slots (the bits of GnGetAxisMap): a slot holds a servo axis or a node
 * (GnGetNodeInfo type 1) made of modules: DOUT, DIN, DIO, AIN, AOUT, servo (2 pulse axes each) and
 * indexer, in that numbering. Each bus file lists its boards in nemo_boards[]. */
#ifndef NEMO_H
#define NEMO_H

#define MAXB 6      /* boards: GnLoadDevice fills an int[6] */
#define NSLOT 32    /* network slots per board */
#define NPM 8       /* pulse axes per node */
#define NMAP 16     /* interpolation maps per group */
#define NCH 128     /* DI/DO channels per node */
#define NAI 32
#define NAO 16
#define NPARAM 64

enum { SL_NONE, SL_SERVO, SL_NODE };
enum { M_DOUT, M_DIN, M_DIO, M_AIN, M_AOUT, M_SERVO, M_INDEXER };

/* error codes of the drivers (Log.GetErrorString_NEMO) */
enum {
    E_QFULL = -2, E_PARAM = -10, E_SPEED = -12, E_IXMAP = -13, E_LMMAP = -14, E_MXNUM = -15,
    E_CTRL = -17, E_SLP = -50, E_SLN = -51, E_RUN = -60, E_ALM = -61, E_SVOFF = -62, E_EMG = -71,
    E_NOSERVO = -1000, E_NONODE = -1001, E_NOCONN = -1002, E_CHRANGE = -1010, E_RANGE = -1011,
    E_IXIDX = -1013, E_DIDO = -1050, E_MIOID = -1060, E_UNIT0 = -1061, E_MSAXIS = -1091,
    E_MSSAME = -1092, E_NODEV = -1168, E_NOTAVAIL = -4319
};

/* Mono loads all four libraries into one process: the names shared between nemo.c and a bus file
 * stay inside their library. */
#define NEMO_LOCAL __attribute__((visibility("hidden")))

/* the boards a bus simulates (bus file) */
typedef struct { int slot, kind, nmod; unsigned short mod[8]; } SlotDef;
typedef struct { int id, fwMs, fwLs, nslot; const SlotDef *slot; } BoardDef;
extern NEMO_LOCAL const BoardDef nemo_boards[];
extern NEMO_LOCAL const int nemo_nboards;

/* GnGetNodeInfo's SlaveInfo and the 2-D correction header of NEMO_Def/SafeNativeMethods.cs */
typedef struct { unsigned short nSlaveType, nNumModule, ModuleType[32]; } SlaveInfo;
typedef struct { int AxisX, AxisY, NumRows, NumCols; double OriginX, OriginY, PitchX, PitchY; } PC2DHeader;

typedef struct {
    int mot;                    /* motion state: 0 idle, 1 move, 2 jog, 3 home, 4 interpolation */
    double p, fo;               /* command position (before correction); feedback - command */
    double from, to, t0, T, v;  /* current move: from -> to over T seconds from t0; speed v */
    int arc, trig;              /* arc: p = c + r * cos/sin(a0 + sw * f) */
    double c, r, a0, sw;
    int servo, alarm, homed, stop, master;
    int spdMode; double spd[5]; /* work, accel, decel, init, end */
    double ratio, ud, us;
    int mio[32], slEn; double slN, slP;
    int ctrl, absMode, ptMode, tqLim[2], tqVel, torque, vel, param[NPARAM];
    int home[8]; double homeOfs; int homeMode[3]; double homeSpd[3][3], homeRev; int posClr;
    int filter, filterAB[2], inMode, inRev, ioRatio, outMode, ring[2][2], maxPps;
} Axis;

typedef struct { int mask, mode, vec, spdMode; double spd[5]; } Map;

typedef struct {
    unsigned char kind[NCH], latch[NCH], logic[NCH], mode[NCH]; /* kind: 0 none, 1 DI, 2 DO, 3 DIO */
    short wire[NCH];            /* the channel whose output an input reads (-1: none) */
    int nai, nao, airange[NAI]; double aov[NAO], aoc[NAO];
} Io;

typedef struct {                /* 1-D and 2-D position correction of a servo axis (MLink3) */
    int en1, n1; double t1[256][2];
    int en2; PC2DHeader h2; float t2[32][32];
} Corr;

struct Board;
typedef struct Grp { struct Board *b; struct Slot *s; Map map[NMAP]; } Grp;

typedef struct Slot {
    int kind, nmod; unsigned short mod[32];
    Axis ax[NPM];               /* servo slot: ax[0]; node: its pulse axes */
    int npm; Grp g; Io io; Corr corr;
} Slot;

typedef struct { int op, i, abs, n; double a[8], delay; } Cmd;
typedef struct { int rec, mask, susp, busy, bmask, h, t, done; double tf, delay; Cmd q[64]; } List;

typedef struct Board {
    int id, held, upd, boot, fwu[2], fwMs, fwLs; unsigned fw[4][2];
    Slot slot[NSLOT]; Grp g; List lm[8];
} Board;

/* nemo.c services for the bus files */
NEMO_LOCAL int nemo_sv(int d, int a, Slot **s, Axis **x);       /* servo axis a of board d */
NEMO_LOCAL double nemo_corr(int d, int a, Slot *s, double pre);   /* position after correction (weak: none) */
NEMO_LOCAL Map *nemo_ixspd(Grp *g, int m);                      /* speed pattern of map m of g (weak: its own) */

#endif
