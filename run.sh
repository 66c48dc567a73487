#!/bin/bash
# The shop on this machine: "bash run.sh start" builds and starts it on http://127.0.0.1:8080/
# (Ctrl-C stops it); "bash run.sh test" builds, starts it, runs the tests under tests/ and stops it.
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/run
PIDS=()

build() {
	dotnet build "$ROOT/src/SeltaTo.csproj" -nologo -v q
	dotnet build "$ROOT/stubs/TdsServer" -nologo -v q -o "$RUN/tds"
}

wait_port() {
	for i in $(seq 1 120); do
		(echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
		sleep 0.5
	done
	echo "port $1 did not open" >&2; return 1
}

stop() {
	[ -f "$RUN/nginx.pid" ] && nginx -p "$RUN" -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
	for p in "${PIDS[@]}"; do kill "$p" 2>/dev/null || true; done
	wait 2>/dev/null || true
}

start() {
	mkdir -p "$RUN/logs"
	# MariaDB: own data folder, made at first start, RBShop loaded then
	if [ ! -d "$RUN/mysql" ]; then
		mariadb-install-db --datadir="$RUN/mysql" --user=root > "$RUN/logs/mariadb-install.log"
		FRESH=1
	fi
	mariadbd --datadir="$RUN/mysql" --socket="$RUN/mysql.sock" --pid-file="$RUN/mysql.pid" \
		--port=3316 --bind-address=127.0.0.1 --user=root --log-error="$RUN/logs/mariadb.log" &
	PIDS+=($!)
	wait_port 3316
	if [ -n "$FRESH" ]; then
		mariadb -S "$RUN/mysql.sock" -uroot < "$ROOT/db/RBShop.sql"
		mariadb -S "$RUN/mysql.sock" -uroot -e "CREATE USER 'rbshop'@'127.0.0.1' IDENTIFIED BY 'rbshop'; GRANT ALL ON RBShop.* TO 'rbshop'@'127.0.0.1';"
	fi
	# SQL Server stand-in
	dotnet "$RUN/tds/TdsServer.dll" --port 1433 \
		--mysql "Server=127.0.0.1;Port=3316;Database=RBShop;User ID=rbshop;Password=rbshop" > "$RUN/logs/tds.log" 2>&1 &
	PIDS+=($!)
	wait_port 1433
	# the site
	fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/logs/fastcgi.log" 2>&1 &
	PIDS+=($!)
	wait_port 9000
	cat > "$RUN/nginx.conf" <<CONF
user $(id -un) $(id -gn);
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events {}
http {
	access_log $RUN/logs/nginx-access.log;
	client_body_temp_path $RUN/nginx-body;
	fastcgi_temp_path $RUN/nginx-fastcgi;
	proxy_temp_path $RUN/nginx-proxy;
	uwsgi_temp_path $RUN/nginx-uwsgi;
	scgi_temp_path $RUN/nginx-scgi;
	client_max_body_size 20m;
	charset utf-8;
	server {
		listen 127.0.0.1:8080;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:9000;
		}
		root $ROOT/src;
	}
}
CONF
	nginx -p "$RUN" -c "$RUN/nginx.conf"
	wait_port 8080
}

trap stop EXIT
build
case "$1" in
start)
	start
	echo "The shop is at http://127.0.0.1:8080/Index.aspx (Ctrl-C stops it)"
	trap 'exit 0' INT TERM
	wait
	;;
test)
	rm -rf "$RUN/mysql"
	start
	dotnet build "$ROOT/tests/Tests.csproj" -nologo -v q -o "$ROOT/tests/out"
	cd "$ROOT/tests/out"
	set +e
	mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Tests.dll | tee "$RUN/logs/tests.log"
	rc=${PIPESTATUS[0]}
	set -e
	read total errors failed skipped < <(sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$RUN/logs/tests.log" | tail -1)
	echo "tests: $((total - failed - skipped)) passed, $((failed + errors)) failed"
	exit $rc
	;;
*)
	echo "usage: bash run.sh start|test" >&2; exit 2
	;;
esac
