LIBS += $(BIN)/libkernel32.so
$(BIN)/libkernel32.so: kernel32/kernel32.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ $< $(LDFLAGS)
