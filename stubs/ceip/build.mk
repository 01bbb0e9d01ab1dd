LIBS += $(BIN)/libceSDK.so
$(BIN)/libceSDK.so: ceip/cesdk.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ $< $(LDFLAGS)
