TESTS = tests/Common.Tests/bin/Debug/net48
RUNNER = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
MONO_ENV = MONO_EVENTLOG_TYPE=local:$(CURDIR)/$(1)/eventlog MONO_REGISTRY_PATH=$(CURDIR)/$(1)/registry MONO_TRACE_LISTENER=Console.Out

test:
	dotnet build tests/Common.Tests
	$(call MONO_ENV,$(TESTS)) mono $(RUNNER) $(TESTS)/Common.Tests.dll -noshadow

.PHONY: test
