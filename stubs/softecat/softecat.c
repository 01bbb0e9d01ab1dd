/* Stand-in for WelredexSWEcatSdk.dll, the soft EtherCAT master library of the Soft_EtherCAT
   platform (src/EtherCAT/SoftECAT/SafeNativeMethods.cs), written from its callers
   (DeviceLoad_SoftECAT, ZalmeRex Di/Do calls, IO/ChInfo_AI/AO, EtherCAT/SoftEcat_ref).
   It simulates one net (net 0) of I/O slaves, addressed from 1 (node 0 is the master): a coupler,
   DI, DO, AI, AO, DIO and AIO modules, a serial module and a slave without a catalogue row.
   Global channels run over the slaves in net order, per kind. Each DO channel is wired back to the
   DI channel of the same number and each AO channel to the AI channel of the same number. Analog
   raw values (_I) are signed 16-bit millivolts, the _F values volts. Each slave keeps a CoE object
   dictionary: an SDO write stores the bytes, a read returns them (entries never written read 0).
   ecGn_LoadDevices (re)initialises the net. Errors: -5 not loaded, -20 net, -25 slave,
   -30 channel, -60 argument, -67 size. */
#include <math.h>
#include <stdint.h>
#include <string.h>

enum { E_NOT_LOADED = -5, E_NET = -20, E_SLAVE = -25, E_CHANNEL = -30, E_ARG = -60, E_SIZE = -67 };

typedef struct { uint16_t configadr; uint32_t eep_rev; } TEcSlvProdInfoEx;

/* EEPROM revision (the loader's List.moduleList code) and channel counts per kind */
static const struct { uint32_t eep_rev; int di, dout, ai, ao; } slaves[] = {
    { 0x5EC00001,  0,  0, 0, 0 },   /* coupler */
    { 0x5EC01016, 16,  0, 0, 0 },   /* DI 16 */
    { 0x5EC02016,  0, 16, 0, 0 },   /* DO 16 */
    { 0x5EC03004,  0,  0, 4, 0 },   /* AI 4 */
    { 0x5EC04004,  0,  0, 0, 4 },   /* AO 4 */
    { 0x5EC05008,  8,  8, 0, 0 },   /* DIO 8/8 */
    { 0x5EC06042,  0,  0, 4, 2 },   /* AIO 4/2 */
    { 0x5EC07002,  0,  0, 0, 0 },   /* serial, 2 ports, no I/O channels */
    { 0x5EC0FFFF,  0,  0, 0, 0 },   /* slave with no catalogue row */
};
#define NSLAVES ((int)(sizeof slaves / sizeof slaves[0]))
#define MAXCH 64
#define SDO_MAX 32

static int loaded, nDi, nDo, nAi, nAo;
static uint8_t dout[MAXCH];
static int16_t aout[MAXCH];
static struct { int slave, index, sub, len; uint8_t data[SDO_MAX]; } sdo[256];
static int nSdo;

static int fail(int *err, int code) { *err = code; return 0; }

static int net_ok(int net, int *err)
{
    if (!loaded) return fail(err, E_NOT_LOADED);
    if (net != 0) return fail(err, E_NET);
    *err = 0;
    return 1;
}

/* channels ch .. ch+n-1 of a kind with total channels, at most 32 per call */
static int ch_ok(int net, unsigned ch, unsigned n, int total, int *err)
{
    if (!net_ok(net, err)) return 0;
    if (n < 1 || n > 32 || ch + n > (unsigned)total) return fail(err, E_CHANNEL);
    return 1;
}

static int slave_ok(int net, int slave, int *err)
{
    if (!net_ok(net, err)) return 0;
    if (slave < 1 || slave > NSLAVES) return fail(err, E_SLAVE);
    return 1;
}

int ecGn_LoadDevices(int *err)
{
    memset(dout, 0, sizeof dout);
    memset(aout, 0, sizeof aout);
    nSdo = nDi = nDo = nAi = nAo = 0;
    for (int i = 0; i < NSLAVES; i++) {
        nDi += slaves[i].di; nDo += slaves[i].dout; nAi += slaves[i].ai; nAo += slaves[i].ao;
    }
    loaded = 1;
    *err = 0;
    return 1;   /* one net */
}

unsigned ecNet_ScanSlaves_ff(int net, int *err) { return net_ok(net, err) ? NSLAVES : 0; }

int ecSlv_GetProdInfo_A(int net, int slave, TEcSlvProdInfoEx *info, int *err)
{
    if (!slave_ok(net, slave, err)) return 0;
    info->configadr = (uint16_t)(1000 + slave);
    info->eep_rev = slaves[slave - 1].eep_rev;
    return 1;
}

/* CoE SDO by slave index; buf is an int, long, float or byte array of at least size bytes */
static int sdo_entry(int slave, int index, int sub, int add)
{
    for (int i = 0; i < nSdo; i++)
        if (sdo[i].slave == slave && sdo[i].index == index && sdo[i].sub == sub) return i;
    if (!add || nSdo == (int)(sizeof sdo / sizeof sdo[0])) return -1;
    sdo[nSdo].slave = slave; sdo[nSdo].index = index; sdo[nSdo].sub = sub;
    return nSdo++;
}

int ecSlv_ReadCoeSdo_A(int net, int slave, int index, int sub, int complete, int size, void *buf, int *err)
{
    if (!slave_ok(net, slave, err)) return 0;
    if (size < 1 || size > SDO_MAX) return fail(err, E_SIZE);
    int e = sdo_entry(slave, index, sub, 0);
    memset(buf, 0, size);
    if (e >= 0) memcpy(buf, sdo[e].data, sdo[e].len < size ? sdo[e].len : size);
    return 1;
}

int ecSlv_WriteCoeSdo_A(int net, int slave, int index, int sub, int complete, int size, const void *buf, int *err)
{
    if (!slave_ok(net, slave, err)) return 0;
    if (size < 1 || size > SDO_MAX) return fail(err, E_SIZE);
    int e = sdo_entry(slave, index, sub, 1);
    if (e < 0) return fail(err, E_SIZE);
    memcpy(sdo[e].data, buf, size);
    sdo[e].len = size;
    return 1;
}

/* Digital I/O: bit 0 of a mask is channel ch */
int ecdiGetOne(int net, unsigned ch, int *err) { return ch_ok(net, ch, 1, nDi, err) && ch < (unsigned)nDo && dout[ch]; }

unsigned ecdiGetMulti(int net, unsigned ch, uint8_t n, int *err)
{
    unsigned mask = 0;
    if (ch_ok(net, ch, n, nDi, err))
        for (unsigned i = 0; i < n; i++) mask |= (ch + i < (unsigned)nDo && dout[ch + i]) << i;
    return mask;
}

int ecdoGetOne(int net, unsigned ch, int *err) { return ch_ok(net, ch, 1, nDo, err) && dout[ch]; }

int ecdoPutOne(int net, unsigned ch, int state, int *err)
{
    if (!ch_ok(net, ch, 1, nDo, err)) return 0;
    dout[ch] = state != 0;
    return 1;
}

unsigned ecdoGetMulti(int net, unsigned ch, uint8_t n, int *err)
{
    unsigned mask = 0;
    if (ch_ok(net, ch, n, nDo, err))
        for (unsigned i = 0; i < n; i++) mask |= (unsigned)dout[ch + i] << i;
    return mask;
}

int ecdoPutMulti(int net, unsigned ch, uint8_t n, unsigned states, int *err)
{
    if (!ch_ok(net, ch, n, nDo, err)) return 0;
    for (unsigned i = 0; i < n; i++) dout[ch + i] = (states >> i) & 1;
    return 1;
}

/* Analog I/O */
static int ai_raw(unsigned ch) { return ch < (unsigned)nAo ? aout[ch] : 0; }

double ecaiGetChanVal_I(int net, unsigned ch, int *err) { return ch_ok(net, ch, 1, nAi, err) ? ai_raw(ch) : 0; }
double ecaiGetChanVal_F(int net, unsigned ch, int *err) { return ch_ok(net, ch, 1, nAi, err) ? ai_raw(ch) / 1000.0 : 0; }

int ecaoSetChanVal_I(int net, unsigned ch, int value, int *err)
{
    if (!ch_ok(net, ch, 1, nAo, err)) return 0;
    if (value < INT16_MIN || value > INT16_MAX) return fail(err, E_ARG);
    aout[ch] = (int16_t)value;
    return 1;
}

int ecaoSetChanVal_F(int net, unsigned ch, double volt, int *err)
{
    double raw = round(volt * 1000.0);
    if (!ch_ok(net, ch, 1, nAo, err)) return 0;
    if (!(raw >= INT16_MIN && raw <= INT16_MAX)) return fail(err, E_ARG);
    aout[ch] = (int16_t)raw;
    return 1;
}

int ecaoGetOutValue_I(int net, unsigned ch, int *err) { return ch_ok(net, ch, 1, nAo, err) ? aout[ch] : 0; }
double ecaoGetOutValue_F(int net, unsigned ch, int *err) { return ch_ok(net, ch, 1, nAo, err) ? aout[ch] / 1000.0 : 0; }
