LIBS += $(BIN)/libADLibrary_x64.so
$(BIN)/libADLibrary_x64.so: adlib/adlib.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ $< $(LDFLAGS)
