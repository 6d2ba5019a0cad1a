// The native half of WebPageHashingService: the SHA-1 digest of a UTF-8 buffer, by OpenSSL's libcrypto.
#include <openssl/sha.h>

extern "C" void GetHash(const unsigned char* utf8Input, unsigned int length, unsigned char* buffer)
{
	// The caller's buffer holds the 20 bytes of the digest.
	SHA1(utf8Input, length, buffer);
}
