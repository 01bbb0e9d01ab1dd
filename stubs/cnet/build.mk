LIBS += $(BIN)/libCNet.so
$(BIN)/libCNet.so: cnet/cnet.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ $< $(LDFLAGS)
