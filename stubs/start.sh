# Sourced (". stubs/start.sh"): starts on this machine what the tests and the example talk to.
# PostgreSQL (installed from Debian's packages when missing) with database "tarot" made anew from
# Library/db/schema.sql, stubs/Supabase/auth.sql and UnitTests/seed.sql; the completion
# stand-in stubs/CompletionServer on 127.0.0.1:5080. Exports SUPABASE_URL and LLM_API_URL.
stubs_root=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)

if ! compgen -G '/usr/lib/postgresql/*/bin/postgres' >/dev/null; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql || return 1
fi
read -r pg_version pg_cluster pg_port _ < <(pg_lsclusters -h | head -n 1)
pg_ctlcluster "$pg_version" "$pg_cluster" start >/dev/null 2>&1 || pg_ctlcluster "$pg_version" "$pg_cluster" status >/dev/null || return 1

runuser -u postgres -- psql -q -p "$pg_port" -v ON_ERROR_STOP=1 <<'SQL' || return 1
SELECT 'CREATE ROLE tarot LOGIN PASSWORD ''tarot''' WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'tarot') \gexec
DROP DATABASE IF EXISTS tarot WITH (FORCE);
CREATE DATABASE tarot OWNER tarot;
SQL
export SUPABASE_URL="Host=127.0.0.1;Port=$pg_port;Database=tarot;Username=tarot;Password=tarot"
for sql in Library/db/schema.sql stubs/Supabase/auth.sql UnitTests/seed.sql; do
    PGPASSWORD=tarot psql -q -h 127.0.0.1 -p "$pg_port" -U tarot -d tarot -v ON_ERROR_STOP=1 -f "$stubs_root/$sql" || return 1
done

export LLM_API_URL=http://127.0.0.1:5080/foundationModels/v1/completion
if ! curl -s -o /dev/null -X POST "$LLM_API_URL"; then
    dotnet run --project "$stubs_root/stubs/CompletionServer" --urls http://127.0.0.1:5080 >"${TMPDIR:-/tmp}/completion-server.log" 2>&1 &
    for _ in $(seq 120); do
        curl -s -o /dev/null -X POST "$LLM_API_URL" && break
        sleep 1
    done
    curl -s -o /dev/null -X POST "$LLM_API_URL" || { cat "${TMPDIR:-/tmp}/completion-server.log"; return 1; }
fi
