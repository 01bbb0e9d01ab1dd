LIBS += $(BIN)/libWelredexSWEcatSdk.so
$(BIN)/libWelredexSWEcatSdk.so: softecat/softecat.c | $(BIN)
	$(CC) $(CFLAGS) -o $@ $< $(LDFLAGS)
