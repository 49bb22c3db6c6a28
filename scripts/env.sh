# Environment for the tests and the example (sourced): the display, Mono's path mapping for the
# code's "\" paths, and Firebird's client set-up of setup.sh. The embedded provider sends no
# password, so the Loopback connection takes SYSDBA's from ISC_USER and ISC_PASSWORD.
export DISPLAY=${DISPLAY:-:99}
export MONO_IOMAP=all
export FIREBIRD=/etc/firebird/3.0/client
export ISC_USER=SYSDBA
export ISC_PASSWORD=masterkey
