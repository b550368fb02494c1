/* Stand-in for the few functions the program imports from macOS's frameworks and system library:
   Cocoa's NSApplicationLoad (MainClass), which readies Cocoa for use and answers YES; IOKit's power
   assertions (SleepRideListener keeps the Mac awake while riding), which are kept in a table and printed
   as they are taken and released; and libSystem's sysctlbyname (MacDeviceInfoTracker), which answers
   hw.model with this machine's model. Built to libCocoa.so by Xamarin.Mac.csproj; CocoaFramework.cs points
   the program's DllImports of those paths here. */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <sys/utsname.h>

int NSApplicationLoad(void)
{
	return 1;
}

#define kIOReturnSuccess 0
#define kIOReturnNoResources ((int)0xe00002be)
#define kIOReturnNotFound ((int)0xe00002f0)
#define MaxAssertions 64

static unsigned int held[MaxAssertions];
static unsigned int lastAssertion;

int IOPMAssertionCreateWithName(const void *type, unsigned int level, const void *name, unsigned int *assertionID)
{
	for (int i = 0; i < MaxAssertions; i++)
	{
		if (held[i] == 0)
		{
			held[i] = *assertionID = ++lastAssertion;
			printf("power assertion %u taken (level %u)\n", lastAssertion, level);
			fflush(stdout);
			return kIOReturnSuccess;
		}
	}
	return kIOReturnNoResources;
}

int IOPMAssertionRelease(unsigned int assertionID)
{
	for (int i = 0; i < MaxAssertions; i++)
	{
		if (assertionID != 0 && held[i] == assertionID)
		{
			held[i] = 0;
			printf("power assertion %u released\n", assertionID);
			fflush(stdout);
			return kIOReturnSuccess;
		}
	}
	return kIOReturnNotFound;
}

int sysctlbyname(const char *name, void *oldp, size_t *oldlenp, const void *newp, size_t newlen)
{
	char value[256] = "";
	if (strcmp(name, "hw.model") != 0)
	{
		errno = ENOENT;
		return -1;
	}
	FILE *product = fopen("/sys/class/dmi/id/product_name", "r");
	if (product != NULL)
	{
		if (fgets(value, sizeof value, product) != NULL)
			value[strcspn(value, "\n")] = 0;
		fclose(product);
	}
	if (value[0] == 0)
	{
		struct utsname host;
		if (uname(&host) == 0)
			snprintf(value, sizeof value, "%s", host.machine);
	}
	size_t length = strlen(value) + 1;
	if (oldp != NULL)
	{
		if (*oldlenp < length)
		{
			errno = ENOMEM;
			return -1;
		}
		memcpy(oldp, value, length);
	}
	*oldlenp = length;
	return 0;
}
