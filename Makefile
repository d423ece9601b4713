TESTS = tests/Common.Tests/bin/Debug/net48
EXAMPLE = examples/CommonExample/bin/Debug/net48
RUNNER = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
MONO_ENV = MONO_EVENTLOG_TYPE=local:$(CURDIR)/$(1)/eventlog MONO_REGISTRY_PATH=$(CURDIR)/$(1)/registry MONO_TRACE_LISTENER=Console.Out

# The refusing stand-in for the native licence library, under the names Mono loads.
define stub
	gcc -shared -fPIC -o $(1)/libXSAdd32_x64.so stubs/XSAdd32/XSAdd32.c
	cp $(1)/libXSAdd32_x64.so $(1)/libXSAdd32.so
endef

test:
	dotnet build tests/Common.Tests
	$(call stub,$(TESTS))
	$(call MONO_ENV,$(TESTS)) mono $(RUNNER) $(TESTS)/Common.Tests.dll -noshadow

example:
	dotnet build examples/CommonExample
	$(call stub,$(EXAMPLE))
	$(call MONO_ENV,$(EXAMPLE)) mono $(EXAMPLE)/CommonExample.exe

.PHONY: test example
