-- Stand-in for the Oracle built-ins that the library's SQL uses, written for PostgreSQL.
-- public.to_date is taken over pg_catalog's only when the search path lists public first,
-- which stubs/db.sh sets on the database.

create view dual as select 'X'::varchar(1) as dummy;

create function nvl(anycompatible, anycompatible) returns anycompatible
    language sql immutable as 'select coalesce($1, $2)';

-- Oracle's DATE keeps the time of day, and Oracle reads an empty string as null.
create function public.to_date(text, text) returns timestamp(0)
    language sql stable as 'select to_timestamp(nullif($1, ''''), $2)::timestamp(0)';
