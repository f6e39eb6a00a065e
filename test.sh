set -m
which mosquitto || (apt-get update && apt-get install -y mosquitto)
dotnet build -o bin
p=0 f=0
check() { [ $? = $1 ] && p=$((p+1)) || { f=$((f+1)); echo FAIL $1; }; }
timeout 9 bin/Gateway gateway.json; check 255
mosquitto & sleep 1
bin/Gateway gateway.json & g=$!
sleep 4; kill -INT $g; wait $g; check 0
kill %1
echo "$p passed, $f failed"
[ $f = 0 ]
