LIBS += $(BIN)/libCPSD.so $(BIN)/libLX.so $(BIN)/libDX.so
$(BIN)/libCPSD.so: daq/sdlx.c daq/daq.c daq/daq.h | $(BIN)
	$(CC) $(CFLAGS) -o $@ daq/sdlx.c daq/daq.c $(LDFLAGS)
$(BIN)/libLX.so: daq/sdlx.c daq/daq.c daq/daq.h | $(BIN)
	$(CC) $(CFLAGS) -DLX -o $@ daq/sdlx.c daq/daq.c $(LDFLAGS)
$(BIN)/libDX.so: daq/dx.c daq/daq.c daq/daq.h | $(BIN)
	$(CC) $(CFLAGS) -o $@ daq/dx.c daq/daq.c $(LDFLAGS)
