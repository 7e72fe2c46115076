MagicCube5D.exe: src/*.cs
	mcs -target:winexe -pkg:dotnet -out:$@ $^

test: src/*.cs tests/*.cs
	mcs -target:library -pkg:dotnet -pkg:nunit -out:Tests.dll $^
	xvfb-run -a nunit-console -noresult Tests.dll
