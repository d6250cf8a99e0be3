-- Rows for the look-up tests; the run starts from these alone.
do $$
declare t record;
begin
    for t in select tablename from pg_tables where schemaname = 'public' loop
        execute 'truncate ' || t.tablename;
    end loop;
end $$;
