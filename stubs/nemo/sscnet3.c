/* Stand-in for SSCNET3.dll (src/SSCNET3/SafeNativeMethods.cs), built with nemo.c: the LX540 board,
 * whose I/O are the servo axes' motion I/O (StReadMioStatuses), and StGetTorque (int). */
#include "nemo.h"

static const SlotDef lx540[] = {
    { 0, SL_SERVO }, { 1, SL_SERVO }, { 2, SL_SERVO }, { 3, SL_SERVO },
    { 4, SL_SERVO }, { 5, SL_SERVO }, { 6, SL_SERVO }, { 7, SL_SERVO },
};
const BoardDef nemo_boards[] = { { 0, 0x00000001, 0x00000003, 8, lx540 } };  /* firmware 1.0.3.0 */
const int nemo_nboards = 1;

int StGetTorque(int d, int a, int *v)
{
    Slot *s;
    Axis *x;
    int e = nemo_sv(d, a, &s, &x);
    if (!e) *v = x->torque;
    return e;
}
