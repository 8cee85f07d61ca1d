# Lo común a start.sh y test.sh (se incluye con "source"): instala, compila, inicia el stand-in del
# SAT cuando 127.0.0.1:443 no responde (su pid queda en sat_pid) y apunta Mono a los stand-ins.
./setup.sh
./build.sh
sat_pid=
if ! curl -s -o /dev/null https://cfdiau.sat.gob.mx/nidp/jcaptcha.jpg; then
  python3 stubs/sat/sat.py >/dev/null 2>&1 &
  sat_pid=$!
  for i in $(seq 50); do curl -s -o /dev/null https://cfdiau.sat.gob.mx/nidp/jcaptcha.jpg && break; sleep 0.2; done
fi
export MONO_BROWSER_ENGINE=webkit
export MONO_PATH=$PWD/stubs/browser/bin/Debug/net48
export LD_LIBRARY_PATH=$PWD/stubs/wininet/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}
