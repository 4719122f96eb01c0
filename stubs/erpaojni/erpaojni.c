/* Stand-in for the game's native library erpaojni (FileManage imports getSysPwd).
   It holds no password: getSysPwd returns none, so FileManage reads the data files as plain XML. */
#include <stddef.h>

const char *getSysPwd(void)
{
	return NULL;
}
