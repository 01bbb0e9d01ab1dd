# NEMO-family driver stand-in (nemo/nemo.h): nemo.c with one bus file per driver DLL.
NEMO := nemo/nemo.c nemo/nemo.h
LIBS += $(BIN)/libMLink2.so $(BIN)/libMLink3.so $(BIN)/libRTEX.so $(BIN)/libSSCNET3.so
$(BIN)/libMLink2.so: $(NEMO) nemo/mlink2.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ nemo/nemo.c nemo/mlink2.c $(LDFLAGS)
$(BIN)/libMLink3.so: $(NEMO) nemo/mlink3.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ nemo/nemo.c nemo/mlink3.c $(LDFLAGS)
$(BIN)/libRTEX.so: $(NEMO) nemo/rtex.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ nemo/nemo.c nemo/rtex.c $(LDFLAGS)
$(BIN)/libSSCNET3.so: $(NEMO) nemo/sscnet3.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ nemo/nemo.c nemo/sscnet3.c $(LDFLAGS)
