LIBS += $(BIN)/libWelredexEcatSdk.so
$(BIN)/libWelredexEcatSdk.so: ecat/ecat.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ ecat/ecat.c $(LDFLAGS)
