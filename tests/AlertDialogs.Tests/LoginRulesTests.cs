/*
 * Checks three client rules without a server: the saved-login cipher, the encrypted query that
 * goes into a link, and which failures RetryableException marks as retryable. Each test calls
 * static helpers only.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using AlertDialogs;
using Xunit;

namespace AlertDialogs.Tests
{
    public class LoginRulesTests
    {
        [Fact]
        public void SavedLoginRoundTripsWithTheDefaultKeyAndFailsWithAnother()
        {
            // Both calls must give the same default key. If they did not, a login saved in one run
            // could not be read back in the next.
            string chave = AppState.GetPasswordDefault(GradeKind.RIJNDAEL);
            Assert.Equal(chave, AppState.GetPasswordDefault(GradeKind.RIJNDAEL));

            string salvo = Rijndael.Encrypt("usuário@exemplo", chave);
            Assert.NotEqual("usuário@exemplo", salvo);
            Assert.Equal("usuário@exemplo", Rijndael.Decrypt(salvo, chave));
            // Decrypting with any other key must throw. ThrowsAny also accepts subclasses of
            // CryptographicException.
            Assert.ThrowsAny<CryptographicException>(() => Rijndael.Decrypt(salvo, chave + "x"));
        }

        [Fact]
        public void LinkQueryIsEscapedForAUrlAndDecryptsWithTheLinksKey()
        {
            // The leading space and the odd spacing are kept as they are, so the round trip below
            // must give back this exact text.
            string consulta = " where idempresa = 12and logindousuario = and senha = ";
            string cifrada = Rijndael.Criptografar(consulta);

            // Escaping the unescaped text gives the same string. This shows that Criptografar
            // already returns the text in URL-escaped form, ready to be put into a link.
            Assert.Equal(cifrada, Uri.EscapeDataString(Uri.UnescapeDataString(cifrada)));
            Assert.DoesNotContain("/", cifrada);
            Assert.DoesNotContain("+", cifrada);
            // After unescaping, the text decrypts with ChaveLink, so this is the key Criptografar
            // uses.
            Assert.Equal(consulta, Rijndael.Decrypt(Uri.UnescapeDataString(cifrada), Rijndael.ChaveLink));
        }

        [Fact]
        public void NetworkFailuresMayBeRetriedButNotARefusalOrAFailedCheck()
        {
            // A new RetryableException is retryable by default. Passing false as the third
            // argument turns that off.
            Assert.True(new RetryableException("x", new Exception()).PodeTentarNovamente);
            Assert.False(new RetryableException("x", new Exception(), false).PodeTentarNovamente);

            // A connect failure stays retryable and keeps the WebException as its InnerException.
            // A 404 is different: WebServiceTests checks that it is not retryable.
            RetryableException semConexao = RetryableException.FromWebException("x", new WebException("down", WebExceptionStatus.ConnectFailure));
            Assert.True(semConexao.PodeTentarNovamente);
            Assert.IsType<WebException>(semConexao.InnerException);
            Assert.True(RetryableException.FromWebException("x", new WebException("slow", WebExceptionStatus.Timeout)).PodeTentarNovamente);
        }
    }
}
