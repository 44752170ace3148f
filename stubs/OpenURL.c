/* Stand-in for the iOS app's native OpenURL that NativeCallController reaches through DllImport("__Internal"): it prints the URL. */
#include <stdio.h>

const char *OpenURL(const char *url)
{
	printf("OpenURL: %s\n", url);
	fflush(stdout);
	return NULL;
}
