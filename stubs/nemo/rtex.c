/* Stand-in for RTEX.dll (src/RTEX/SafeNativeMethods.cs), built with nemo.c: the LX520 board (ID 0,
 * firmware 2.1.0.0) with servo axes 0-3 on the network, slave servo nodes (slots 4, 5; DeviceLoad_Nemo
 * makes their servo modules Info_Mot_RTEX_Pulse modules, whose axes answer through the Pm* calls)
 * and I/O nodes (slots 6, 7), and StGetTorque, which RTEX reads as a double: the torque StSetTorque
 * last set. */
#include "nemo.h"

static const SlotDef lx520[] = {
    { 0, SL_SERVO }, { 1, SL_SERVO }, { 2, SL_SERVO }, { 3, SL_SERVO },
    { 4, SL_NODE, 1, { M_SERVO } },                             /* slave servo node: axes 0, 1 */
    { 5, SL_NODE, 2, { M_SERVO, M_DIN } },                      /* axes 0, 1; DI 0-31 */
    { 6, SL_NODE, 2, { M_DIN, M_DOUT } },                       /* DI 0-31, DO 32-63 */
    { 7, SL_NODE, 3, { M_DIO, M_AIN, M_AOUT } },                /* DIO 0-15, AI 0-7, AO 0-3 */
};
const BoardDef nemo_boards[] = { { 0, 0x00010002, 0x00000000, 8, lx520 } };  /* firmware 2.1.0.0 */
const int nemo_nboards = 1;

int StGetTorque(int d, int a, double *v)
{
    Slot *s;
    Axis *x;
    int e = nemo_sv(d, a, &s, &x);
    if (!e) *v = x->torque;
    return e;
}
