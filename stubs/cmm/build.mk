LIBS += $(BIN)/libCmmsdk.so
$(BIN)/libCmmsdk.so: cmm/cmm.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ $< $(LDFLAGS)
