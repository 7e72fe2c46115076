SRC = $(wildcard src/*.cs)
REFS = -r:System.Windows.Forms -r:System.Drawing

MagicCube5D.exe: $(SRC)
	mcs -target:winexe $(REFS) -out:$@ $(SRC)

test: $(SRC) $(wildcard tests/*.cs)
	mcs -target:library $(REFS) -pkg:nunit -out:Tests.dll $^
	xvfb-run -a nunit-console -nologo -noresult Tests.dll

.PHONY: test
