/* Stand-in for ADLibrary_x64.dll (ADLib: path optimisation, spline motion and EtherCAT position
 * triggers), built as libADLibrary_x64.so. CreateInstance returns a COM-style object for
 * src/ADLib/MyInterfaceADLib.cs: vtable QueryInterface, AddRef, Release, then the interface's
 * methods in declaration order ([PreserveSig]; strings char*, arrays plain pointers, bool a 4-byte
 * int, pIsTrgOut of Spl_RefTable_GetItemData a 1-byte bool). Every object is a fresh machine:
 * - Opt_: 2-D points given as x,y value pairs (counts are value counts; Opt_Output's *pOutNum is the
 *   buffer size in, the output's value count out); Opt_Run orders them by nearest neighbour from the
 *   first point, keeping the input order when that is shorter; CSV lines "x,y".
 * - Spl_: the motion table is a Catmull-Rom spline through the reference points, one item per
 *   sampling time at speed Vel (units/s); a run passes one item per sampling time of real time.
 *   Run state as ESplRunSts: DISABLED while the motion table is empty, then IDLE/BUSY/PAUSED/COMPT.
 * - Trg_: EtherCAT nets 0..1, each with trigger slaves at physical addresses 0x1001 and 0x1002 of
 *   2 channels. While a spline runs on the net of SetEcatNet, an enabled encoder counts
 *   EncInitCnt + axis 0 (X) and axis 1 (Y) position; an enabled compare fires when X and Y (Mode 0),
 *   X only (1) or Y only (2) are within Margin of the entry at CmpPos; entries passed over count as
 *   faults, their data kept as fault data.
 * Error codes: 0 ok, 1 bad argument, 2 index outside the table, 3 not ready (no axes, no table,
 * slave not initialised), 4 spline running, 5 no such net, slave or channel. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { MAXAX = 8, NOPT = 16, NNET = 2, SLV0 = 0x1001, NSLV = 2, NCH = 2, TABN = 256 };
enum { E_OK, E_ARG, E_INDEX, E_STATE, E_BUSY, E_NODEV };
enum { ST_DISABLED, ST_PAUSED, ST_IDLE, ST_BUSY, ST_COMPT };

typedef struct { double p[MAXAX]; int tag; } Row; /* tag: trigger flag (ref), ref index or -1 (mot) */
typedef struct { Row *r; int n, cap; } Tab;
typedef struct { int encMode, encInit, encEn, x, y, cmpMode, width, margin, cmpEn, num, pos, cnt, fcnt;
                 int tab[TABN][2], flt[TABN][2]; } Chan;
typedef struct { int init; Chan ch[NCH]; } Slave;
typedef struct {
    const void *vt; int refs;
    Tab in, out; double opt[NOPT], execMs;
    int net, nax, ax[MAXAX], spdType, spdMode, minTrg, trgOfs, samp;
    double vel, acc, dec;
    Tab ref, mot;
    int st, start, cur; double runMs, t0;
    Slave slv[NNET][NSLV];
} Obj;

#define OK(e) ((*err = (e)) == E_OK)
#define IN(i, n) ((i) >= 0 && (i) < (n))

static double now_ms(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return t.tv_sec * 1e3 + t.tv_nsec / 1e6; }

static Row *tab_ins(Tab *t, int i)
{
    if (t->n == t->cap) t->r = realloc(t->r, (t->cap = t->cap ? 2 * t->cap : 16) * sizeof(Row));
    memmove(t->r + i + 1, t->r + i, (t->n++ - i) * sizeof(Row));
    memset(t->r + i, 0, sizeof(Row));
    return t->r + i;
}
static void tab_del(Tab *t, int i) { memmove(t->r + i, t->r + i + 1, (--t->n - i) * sizeof(Row)); }
static void tab_copy(Tab *d, const Tab *s) { d->n = 0; for (int i = 0; i < s->n; i++) *tab_ins(d, i) = s->r[i]; }

static double dist(const Row *a, const Row *b, int n)
{
    double s = 0;
    for (int k = 0; k < n; k++) s += (a->p[k] - b->p[k]) * (a->p[k] - b->p[k]);
    return sqrt(s);
}
static double path_len(const Tab *t) { double s = 0; for (int i = 1; i < t->n; i++) s += dist(&t->r[i - 1], &t->r[i], 2); return s; }

/* ---- IUnknown ---- */
static const unsigned char IID_IUnknown[16] = { 0, 0, 0, 0, 0, 0, 0, 0, 0xc0, 0, 0, 0, 0, 0, 0, 0x46 };
static const unsigned char IID_ADLib[16] = { 0x8b, 0x1a, 0x9f, 0xb3, 0xe5, 0x6e, 0x65, 0x4b, 0x8b, 0x5d, 0xc6, 0xa2, 0xc4, 0x53, 0xe3, 0xcb };
static int QueryInterface(Obj *o, const unsigned char *iid, void **out)
{
    if (memcmp(iid, IID_IUnknown, 16) && memcmp(iid, IID_ADLib, 16)) { *out = NULL; return (int)0x80004002; }
    *out = o; o->refs++;
    return 0;
}
static unsigned AddRef(Obj *o) { return ++o->refs; }
static unsigned Release(Obj *o)
{
    if (--o->refs) return o->refs;
    free(o->in.r); free(o->out.r); free(o->ref.r); free(o->mot.r); free(o);
    return 0;
}

/* ---- path optimisation ---- */
static void Opt_Input(Obj *o, const double *v, int n)
{
    o->in.n = 0;
    for (int i = 0; i + 1 < n; i += 2) { Row *r = tab_ins(&o->in, o->in.n); r->p[0] = v[i]; r->p[1] = v[i + 1]; }
    tab_copy(&o->out, &o->in);
}
static void Opt_LoadCSV(Obj *o, const char *file)
{
    FILE *f = fopen(file, "r");
    char line[256], *e;
    o->in.n = 0;
    while (f && fgets(line, sizeof line, f)) {
        double x = strtod(line, &e), y;
        char *s = e + strspn(e, " \t;,");
        if (e == line || s == e) continue;
        y = strtod(s, &e);
        if (e == s) continue;
        Row *r = tab_ins(&o->in, o->in.n); r->p[0] = x; r->p[1] = y;
    }
    if (f) fclose(f);
    tab_copy(&o->out, &o->in);
}
static void Opt_SaveCSV(Obj *o, const char *file)
{
    FILE *f = fopen(file, "w");
    if (!f) return;
    for (int i = 0; i < o->out.n; i++) fprintf(f, "%.15g,%.15g\n", o->out.r[i].p[0], o->out.r[i].p[1]);
    fclose(f);
}
static void Opt_Run(Obj *o, int alg)
{
    double t = now_ms();
    int n = o->in.n, *used = calloc(n + 1, sizeof(int));
    o->out.n = 0;
    for (int c = 0, k = 0; k < n; k++) {   /* nearest neighbour from point 0 */
        used[c] = 1; *tab_ins(&o->out, k) = o->in.r[c];
        int best = -1;
        for (int j = 0; j < n; j++)
            if (!used[j] && (best < 0 || dist(&o->in.r[c], &o->in.r[j], 2) < dist(&o->in.r[c], &o->in.r[best], 2))) best = j;
        c = best;
    }
    free(used);
    if (path_len(&o->out) > path_len(&o->in)) tab_copy(&o->out, &o->in);
    o->execMs = now_ms() - t;
}
static double Opt_GetInPathLength(Obj *o) { return path_len(&o->in); }
static double Opt_GetOutPathLength(Obj *o) { return path_len(&o->out); }
static double Opt_GetOptExecTime(Obj *o) { return o->execMs; }
static void Opt_SetOption(Obj *o, int i, double v) { if (IN(i, NOPT)) o->opt[i] = v; }
static double Opt_GetOption(Obj *o, int i) { return IN(i, NOPT) ? o->opt[i] : 0; }
static void Opt_Output(Obj *o, double *v, int *n)
{
    for (int i = 0; i < 2 * o->out.n && i < *n; i++) v[i] = o->out.r[i / 2].p[i % 2];
    *n = 2 * o->out.n;
}

static int SetEcatNet(Obj *o, int net) { if (!IN(net, NNET)) return 0; o->net = net; return 1; }
static int GetEcatNet(Obj *o) { return o->net; }

/* ---- triggers ---- */
static Slave *slave(Obj *o, int net, int addr, int *err)
{
    if (!IN(net, NNET) || !IN(addr - SLV0, NSLV)) { *err = E_NODEV; return NULL; }
    *err = E_OK;
    return &o->slv[net][addr - SLV0];
}
static Chan *chan(Obj *o, int net, int addr, int ch, int *err)
{
    Slave *s = slave(o, net, addr, err);
    if (s && !IN(ch, NCH)) *err = E_NODEV;
    else if (s && !s->init) *err = E_STATE;
    return *err ? NULL : &s->ch[ch];
}
static int hit(const Chan *c, int j)
{
    return (c->cmpMode == 2 || abs(c->x - c->tab[j][0]) <= c->margin) && (c->cmpMode == 1 || abs(c->y - c->tab[j][1]) <= c->margin);
}
static void sample(Obj *o, const Row *r)   /* the spline's axes reach r: encoders and compares */
{
    for (int s = 0; s < NSLV; s++)
        for (int k = 0; k < NCH; k++) {
            Chan *c = &o->slv[o->net][s].ch[k];
            if (!o->slv[o->net][s].init || !c->encEn) continue;
            c->x = c->encInit + (int)lround(r->p[0]);
            c->y = c->encInit + (int)lround(o->nax > 1 ? r->p[1] : 0);
            for (int j = c->pos; c->cmpEn && j < c->num; j++)
                if (hit(c, j)) {
                    for (; c->pos < j; c->pos++) if (c->fcnt < TABN) memcpy(c->flt[c->fcnt++], c->tab[c->pos], sizeof c->tab[0]);
                    c->pos++; c->cnt++;
                    break;
                }
        }
}
static int Trg_InitCmp(Obj *o, int net, int addr, int *err)
{
    Slave *s = slave(o, net, addr, err);
    if (s) { memset(s, 0, sizeof *s); s->init = 1; }
    return OK(*err);
}
#define TRG(body) { Chan *c = chan(o, net, addr, ch, err); if (!c) return 0; body; return OK(*err); }
static int Trg_SetEnc(Obj *o, int net, int addr, int ch, int mode, int init, int *err)
    TRG(c->encMode = mode; c->x = c->y = c->encInit = init)
static int Trg_SetCmp(Obj *o, int net, int addr, int ch, int mode, int width, int margin, int *err)
    TRG(if (!IN(mode, 3) || width < 0 || margin < 0) return OK(E_ARG); c->cmpMode = mode; c->width = width; c->margin = margin)
static int Trg_SetEncEnable(Obj *o, int net, int addr, int ch, int en, int *err) TRG(c->encEn = en != 0)
static int Trg_SetCmpEnable(Obj *o, int net, int addr, int ch, int en, int *err)
    TRG(c->cmpEn = en != 0; if (en) c->pos = c->cnt = c->fcnt = 0)
static void spl_update(Obj *o);
static int Trg_GetCmpStatus(Obj *o, int net, int addr, int ch, int *pos, int *cnt, int *fcnt, int *err)
    TRG(spl_update(o); *pos = c->pos; *cnt = c->cnt; *fcnt = c->fcnt)
static int Trg_GetEncStatus(Obj *o, int net, int addr, int ch, int *x, int *y, int *err)
    TRG(spl_update(o); *x = c->x; *y = c->y)
static int Trg_SetCmpData(Obj *o, int net, int addr, int ch, int a, int x, int y, int *err)
    TRG(if (!IN(a, TABN)) return OK(E_INDEX); c->tab[a][0] = x; c->tab[a][1] = y)
static int Trg_SetCmpNum(Obj *o, int net, int addr, int ch, int n, int *err)
    TRG(if (!IN(n, TABN + 1)) return OK(E_ARG); c->num = n; c->pos = 0)
static int Trg_GetCmpFaultData(Obj *o, int net, int addr, int ch, int a, int *x, int *y, int *err)
    TRG(if (!IN(a, c->fcnt)) return OK(E_INDEX); *x = c->flt[a][0]; *y = c->flt[a][1])
static int Trg_SetCmpTable(Obj *o, int net, int addr, int ch, const int *t, int n, int *err)
    TRG(if (n % 2 || !IN(n, 2 * TABN + 1)) return OK(E_ARG); memcpy(c->tab, t, n * sizeof(int)); c->num = n / 2; c->pos = 0)
static int Trg_ManualOut(Obj *o, int net, int addr, int ch, int *err) TRG(c->cnt++)

/* ---- spline: settings ---- */
static int running(Obj *o) { spl_update(o); return o->st == ST_BUSY || o->st == ST_PAUSED; }
static int Spl_SetAxes(Obj *o, int n, const int *list, int *err)
{
    if (running(o)) return OK(E_BUSY);
    if (!IN(n, MAXAX + 1) || n == 0 || !list) return OK(E_ARG);
    for (int i = 0; i < n; i++) if (list[i] < 0) return OK(E_ARG);
    memcpy(o->ax, list, n * sizeof(int));
    o->nax = n; o->ref.n = o->mot.n = 0;   /* new axes: the tables' positions no longer fit */
    return OK(E_OK);
}
static int Spl_GetNumAxes(Obj *o, int *err) { *err = E_OK; return o->nax; }
static int Spl_GetAxisAt(Obj *o, int i, int *err) { return OK(IN(i, o->nax) ? E_OK : E_INDEX) ? o->ax[i] : -1; }
static int Spl_SetSpeedPatt(Obj *o, int type, int mode, double vel, double acc, double dec, int *err)
{
    if (vel <= 0 || acc < 0 || dec < 0) return OK(E_ARG);
    o->spdType = type; o->spdMode = mode; o->vel = vel; o->acc = acc; o->dec = dec;
    return OK(E_OK);
}
static int Spl_GetSpeedPatt(Obj *o, int *type, int *mode, double *vel, double *acc, double *dec, int *err)
{
    *type = o->spdType; *mode = o->spdMode; *vel = o->vel; *acc = o->acc; *dec = o->dec;
    return OK(E_OK);
}
static int Spl_SetMinTrgIntv(Obj *o, int ms, int *err) { if (ms < 0) return OK(E_ARG); o->minTrg = ms; return OK(E_OK); }
static int Spl_GetMinTrgIntv(Obj *o, int *err) { *err = E_OK; return o->minTrg; }
static int Spl_SetTrgOfsTime(Obj *o, int us, int *err) { o->trgOfs = us; return OK(E_OK); }
static int Spl_GetTrgOfsTime(Obj *o, int *err) { *err = E_OK; return o->trgOfs; }

/* ---- reference and motion tables ---- */
static int Spl_RefTable_Clear(Obj *o, int *err) { o->ref.n = 0; return OK(E_OK); }
static int Spl_RefTable_GetSize(Obj *o, int *err) { *err = E_OK; return o->ref.n; }
static int put(Obj *o, Tab *t, int i, int insert, const double *pos, int tag, int *err)
{
    if (!o->nax) return OK(E_STATE);
    if (!IN(i, t->n + insert)) return OK(E_INDEX);
    Row *r = insert ? tab_ins(t, i) : &t->r[i];
    memcpy(r->p, pos, o->nax * sizeof(double));
    if (tag != -2) r->tag = tag;
    return OK(E_OK);
}
static int Spl_RefTable_AddItem(Obj *o, const double *pos, int trg, int *err) { return put(o, &o->ref, o->ref.n, 1, pos, trg != 0, err); }
static int Spl_RefTable_InsertItem(Obj *o, int i, const double *pos, int trg, int *err) { return put(o, &o->ref, i, 1, pos, trg != 0, err); }
static int Spl_RefTable_EditItem(Obj *o, int i, const double *pos, int trg, int *err) { return put(o, &o->ref, i, 0, pos, trg != 0, err); }
static int Spl_RefTable_DeleteItem(Obj *o, int i, int *err)
{
    if (!IN(i, o->ref.n)) return OK(E_INDEX);
    tab_del(&o->ref, i);
    return OK(E_OK);
}
static int Spl_RefTable_GetItemData(Obj *o, int i, double *buf, unsigned char *trg, int *err)
{
    if (!IN(i, o->ref.n)) return OK(E_INDEX);
    memcpy(buf, o->ref.r[i].p, o->nax * sizeof(double));
    *trg = (unsigned char)o->ref.r[i].tag;
    return OK(E_OK);
}
static int refp_item(Obj *o, int ri) { for (int j = 0; j < o->mot.n; j++) if (o->mot.r[j].tag == ri) return j; return -1; }
/* where the trigger of reference item i fires: TrgOfsTime after the run reaches it */
static int Spl_RefTable_GetTrggerPosOf(Obj *o, int i, double *buf, int *err)
{
    if (!IN(i, o->ref.n)) return OK(E_INDEX);
    if (!o->ref.r[i].tag) return OK(E_ARG);
    int j = refp_item(o, i);
    if (j < 0 || !o->samp) return OK(E_STATE);
    double f = j + o->trgOfs / 1e3 / o->samp;
    f = f < 0 ? 0 : f > o->mot.n - 1 ? o->mot.n - 1 : f;
    int a = (int)f, b = a + 1 < o->mot.n ? a + 1 : a;
    for (int k = 0; k < o->nax; k++) buf[k] = o->mot.r[a].p[k] + (f - a) * (o->mot.r[b].p[k] - o->mot.r[a].p[k]);
    return OK(E_OK);
}
static int Spl_MotTable_Clear(Obj *o, int *err) { if (running(o)) return OK(E_BUSY); o->mot.n = 0; return OK(E_OK); }
static int Spl_MotTable_Build(Obj *o, int samp, int *err)
{
    int n = o->ref.n;
    if (running(o)) return OK(E_BUSY);
    if (samp <= 0) return OK(E_ARG);
    if (!o->nax || n < 2 || o->vel <= 0) return OK(E_STATE);
    o->mot.n = 0; o->samp = samp; o->st = ST_IDLE;
    for (int i = 0; i < n; i++) {
        const Row *p0 = &o->ref.r[i ? i - 1 : 0], *p1 = &o->ref.r[i], *p2 = &o->ref.r[i + 1 < n ? i + 1 : i], *p3 = &o->ref.r[i + 2 < n ? i + 2 : n - 1];
        int steps = i + 1 < n ? (int)ceil(dist(p1, p2, o->nax) / o->vel * 1e3 / samp) : 0;
        for (int s = 0; s < steps || s == 0; s++) {
            double u = steps ? (double)s / steps : 0;
            Row *r = tab_ins(&o->mot, o->mot.n);
            r->tag = s ? -1 : i;
            for (int k = 0; k < o->nax; k++)
                r->p[k] = 0.5 * (2 * p1->p[k] + (p2->p[k] - p0->p[k]) * u + (2 * p0->p[k] - 5 * p1->p[k] + 4 * p2->p[k] - p3->p[k]) * u * u
                                 + (3 * p1->p[k] - p0->p[k] - 3 * p2->p[k] + p3->p[k]) * u * u * u);
        }
    }
    return OK(E_OK);
}
static int Spl_MotTable_GetSize(Obj *o, int *err) { *err = E_OK; return o->mot.n; }
static double Spl_MotTable_GetAxisPosAt(Obj *o, int i, int k, int *err) { return OK(IN(i, o->mot.n) && IN(k, o->nax) ? E_OK : E_INDEX) ? o->mot.r[i].p[k] : 0; }
static int Spl_MotTable_GetItemIdxOfRefp(Obj *o, int ri, int *err) { int j = refp_item(o, ri); *err = j < 0 ? E_INDEX : E_OK; return j; }
static int Spl_MotTable_InsertItem(Obj *o, int i, const double *pos, int *err) { return running(o) ? OK(E_BUSY) : put(o, &o->mot, i, 1, pos, -1, err); }
static int Spl_MotTable_EditItem(Obj *o, int i, const double *pos, int *err) { return running(o) ? OK(E_BUSY) : put(o, &o->mot, i, 0, pos, -2, err); }
static int Spl_MotTable_DeleteItem(Obj *o, int i, int *err)
{
    if (running(o)) return OK(E_BUSY);
    if (!IN(i, o->mot.n)) return OK(E_INDEX);
    tab_del(&o->mot, i);
    return OK(E_OK);
}

/* ---- spline run ---- */
static void spl_update(Obj *o)
{
    if (o->st != ST_BUSY) return;
    int k = o->start + (int)((o->runMs + now_ms() - o->t0) / o->samp);
    if (k >= o->mot.n - 1) { k = o->mot.n - 1; o->st = ST_COMPT; }
    while (o->cur < k) sample(o, &o->mot.r[++o->cur]);
}
static int Spl_Move_Start(Obj *o, int i, int *err)
{
    if (running(o)) return OK(E_BUSY);
    if (!o->mot.n || !o->samp) return OK(E_STATE);
    if (!IN(i, o->mot.n)) return OK(E_INDEX);
    o->start = o->cur = i; o->runMs = 0; o->t0 = now_ms(); o->st = ST_BUSY;
    sample(o, &o->mot.r[i]);
    spl_update(o);
    return OK(E_OK);
}
static int Spl_Move_Stop(Obj *o, int *err) { if (running(o)) o->st = ST_IDLE; return OK(E_OK); }
static int Spl_Move_SetHold(Obj *o, int hold, int *err)
{
    spl_update(o);
    if (o->st != (hold ? ST_BUSY : ST_PAUSED)) return OK(E_STATE);
    if (hold) o->runMs += now_ms() - o->t0; else o->t0 = now_ms();
    o->st = hold ? ST_PAUSED : ST_BUSY;
    return OK(E_OK);
}
static int Spl_GetRunStepSts(Obj *o, int *run, int *err)
{
    spl_update(o);
    *run = o->mot.n ? o->cur - o->start : 0;
    *err = E_OK;
    return o->mot.n ? o->st : ST_DISABLED;
}
static int Spl_GetRunSts(Obj *o, int *run, int *rem, int *err)
{
    int st = Spl_GetRunStepSts(o, run, err);
    *rem = o->mot.n ? o->mot.n - 1 - o->cur : 0;
    return st;
}

static const void *const vtable[] = {
    QueryInterface, AddRef, Release,
    Opt_LoadCSV, Opt_SaveCSV, Opt_Run, Opt_GetInPathLength, Opt_GetOutPathLength, Opt_GetOptExecTime,
    Opt_SetOption, Opt_GetOption, Opt_Input, Opt_Output, SetEcatNet, GetEcatNet,
    Spl_SetAxes, Spl_GetNumAxes, Spl_GetAxisAt, Spl_SetSpeedPatt, Spl_GetSpeedPatt,
    Spl_SetMinTrgIntv, Spl_GetMinTrgIntv, Spl_SetTrgOfsTime, Spl_GetTrgOfsTime,
    Spl_RefTable_Clear, Spl_RefTable_GetSize, Spl_RefTable_AddItem, Spl_RefTable_InsertItem, Spl_RefTable_EditItem,
    Spl_RefTable_DeleteItem, Spl_RefTable_GetItemData, Spl_RefTable_GetTrggerPosOf,
    Spl_MotTable_Clear, Spl_MotTable_Build, Spl_MotTable_GetSize, Spl_MotTable_GetAxisPosAt, Spl_MotTable_GetItemIdxOfRefp,
    Spl_MotTable_InsertItem, Spl_MotTable_EditItem, Spl_MotTable_DeleteItem,
    Spl_Move_Start, Spl_Move_Stop, Spl_Move_SetHold, Spl_GetRunSts, Spl_GetRunStepSts,
    Trg_InitCmp, Trg_SetEnc, Trg_SetCmp, Trg_SetEncEnable, Trg_SetCmpEnable, Trg_GetCmpStatus, Trg_GetEncStatus,
    Trg_SetCmpData, Trg_SetCmpNum, Trg_GetCmpFaultData, Trg_SetCmpTable, Trg_ManualOut,
};

void *CreateInstance(void)
{
    Obj *o = calloc(1, sizeof *o);
    o->vt = vtable; o->refs = 1;
    return o;
}
