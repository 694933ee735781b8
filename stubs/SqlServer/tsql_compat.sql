-- Part of the SQL Server stand-in: the T-SQL built-in functions, operators and catalogue views the
-- parts' SQL uses, written in PostgreSQL so the rewriter (TSqlRewriter.cs) can leave those calls as they are.
-- Loaded into each database before schema.sql.
SET client_min_messages = warning;

-- ISNULL(a, b): b when a is null, in the common type of both.
CREATE OR REPLACE FUNCTION "isnull"(anycompatible, anycompatible) RETURNS anycompatible
  LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';

-- GETDATE(): local date and time, millisecond precision as DATETIME has.
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp(3)';
CREATE OR REPLACE FUNCTION getutcdate() RETURNS timestamp LANGUAGE sql STABLE AS $$SELECT (now() AT TIME ZONE 'UTC')::timestamp(3)$$;
CREATE OR REPLACE FUNCTION sysdatetime() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp';
CREATE OR REPLACE FUNCTION newid() RETURNS uuid LANGUAGE sql VOLATILE AS 'SELECT gen_random_uuid()';

-- LEN: characters without trailing blanks; DATALENGTH: bytes (UCS-2 for text).
CREATE OR REPLACE FUNCTION len(text) RETURNS integer LANGUAGE sql IMMUTABLE AS $$SELECT length(rtrim($1, ' '))$$;
CREATE OR REPLACE FUNCTION len(numeric) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT length($1::text)';
CREATE OR REPLACE FUNCTION datalength(text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT length($1) * 2';

-- CHARINDEX(find, in[, start]): 1-based position, 0 when absent.
CREATE OR REPLACE FUNCTION charindex(text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT position($1 in $2)';
CREATE OR REPLACE FUNCTION charindex(text, text, integer) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $1 IS NULL OR $2 IS NULL THEN NULL
              WHEN position($1 in substr($2, greatest($3, 1))) = 0 THEN 0
              ELSE position($1 in substr($2, greatest($3, 1))) + greatest($3, 1) - 1 END$$;

-- LEFT/RIGHT/LTRIM/RTRIM/SUBSTRING on numbers: SQL Server converts the number to text first.
CREATE OR REPLACE FUNCTION "left"(numeric, integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT left($1::text, $2)';
CREATE OR REPLACE FUNCTION "right"(numeric, integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT right($1::text, $2)';
CREATE OR REPLACE FUNCTION ltrim(numeric) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION rtrim(numeric) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION "substring"(numeric, integer, integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT substr($1::text, $2, $3)';
CREATE OR REPLACE FUNCTION replicate(text, integer) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT repeat($1, $2)';
CREATE OR REPLACE FUNCTION space(integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT repeat(' ', $1)$$;
CREATE OR REPLACE FUNCTION isnumeric(text) RETURNS integer LANGUAGE sql IMMUTABLE AS
  $$SELECT CASE WHEN $1 ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END$$;
CREATE OR REPLACE FUNCTION round(double precision, integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT round($1::numeric, $2)::double precision';
CREATE OR REPLACE FUNCTION stuff(text, integer, integer, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT overlay($1 placing coalesce($4, '''') from $2 for $3)';

-- '+' between texts is concatenation (NULL when either side is NULL, as with CONCAT_NULL_YIELDS_NULL ON).
CREATE OR REPLACE FUNCTION tsql_concat(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1 || $2';
DROP OPERATOR IF EXISTS + (text, text);
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_concat);
-- date + n / date - n: n days.
CREATE OR REPLACE FUNCTION tsql_add_days(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$SELECT $1 + $2 * interval '1 day'$$;
CREATE OR REPLACE FUNCTION tsql_sub_days(timestamp, numeric) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$SELECT $1 - $2 * interval '1 day'$$;
DROP OPERATOR IF EXISTS + (timestamp, numeric);
DROP OPERATOR IF EXISTS - (timestamp, numeric);
CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql_add_days);
CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql_sub_days);

-- DATEADD / DATEDIFF / DATEPART / DATENAME with SQL Server's part names (the rewriter quotes the part).
CREATE OR REPLACE FUNCTION tsql_part(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE lower($1)
    WHEN 'yy' THEN 'year' WHEN 'yyyy' THEN 'year' WHEN 'year' THEN 'year'
    WHEN 'qq' THEN 'quarter' WHEN 'q' THEN 'quarter' WHEN 'quarter' THEN 'quarter'
    WHEN 'mm' THEN 'month' WHEN 'm' THEN 'month' WHEN 'month' THEN 'month'
    WHEN 'dy' THEN 'dayofyear' WHEN 'y' THEN 'dayofyear' WHEN 'dayofyear' THEN 'dayofyear'
    WHEN 'dd' THEN 'day' WHEN 'd' THEN 'day' WHEN 'day' THEN 'day'
    WHEN 'wk' THEN 'week' WHEN 'ww' THEN 'week' WHEN 'week' THEN 'week'
    WHEN 'dw' THEN 'weekday' WHEN 'w' THEN 'weekday' WHEN 'weekday' THEN 'weekday'
    WHEN 'hh' THEN 'hour' WHEN 'hour' THEN 'hour'
    WHEN 'mi' THEN 'minute' WHEN 'n' THEN 'minute' WHEN 'minute' THEN 'minute'
    WHEN 'ss' THEN 'second' WHEN 's' THEN 'second' WHEN 'second' THEN 'second'
    WHEN 'ms' THEN 'millisecond' WHEN 'millisecond' THEN 'millisecond'
    END$$;

CREATE OR REPLACE FUNCTION dateadd(text, numeric, timestamp) RETURNS timestamp LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE n integer := trunc($2); p text := tsql_part($1);
BEGIN
  RETURN CASE p
    WHEN 'year' THEN $3 + n * interval '1 year'
    WHEN 'quarter' THEN $3 + n * interval '3 month'
    WHEN 'month' THEN $3 + n * interval '1 month'
    WHEN 'week' THEN $3 + n * interval '7 day'
    WHEN 'hour' THEN $3 + n * interval '1 hour'
    WHEN 'minute' THEN $3 + n * interval '1 minute'
    WHEN 'second' THEN $3 + n * interval '1 second'
    WHEN 'millisecond' THEN $3 + n * interval '1 millisecond'
    WHEN NULL THEN NULL
    ELSE $3 + n * interval '1 day' END;
END$$;
CREATE OR REPLACE FUNCTION dateadd(text, numeric, text) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT dateadd($1, $2, $3::timestamp)';

-- DATEDIFF counts boundaries crossed between the two dates, as SQL Server does.
CREATE OR REPLACE FUNCTION datediff(text, timestamp, timestamp) RETURNS integer LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE p text := tsql_part($1);
BEGIN
  RETURN CASE p
    WHEN 'year' THEN extract(year from $3) - extract(year from $2)
    WHEN 'quarter' THEN (extract(year from $3) - extract(year from $2)) * 4 + extract(quarter from $3) - extract(quarter from $2)
    WHEN 'month' THEN (extract(year from $3) - extract(year from $2)) * 12 + extract(month from $3) - extract(month from $2)
    WHEN 'week' THEN floor(($3::date - date '1900-01-07') / 7.0) - floor(($2::date - date '1900-01-07') / 7.0)
    WHEN 'hour' THEN (extract(epoch from date_trunc('hour', $3)) - extract(epoch from date_trunc('hour', $2))) / 3600
    WHEN 'minute' THEN (extract(epoch from date_trunc('minute', $3)) - extract(epoch from date_trunc('minute', $2))) / 60
    WHEN 'second' THEN extract(epoch from date_trunc('second', $3)) - extract(epoch from date_trunc('second', $2))
    WHEN 'millisecond' THEN round((extract(epoch from $3) - extract(epoch from $2)) * 1000)
    ELSE $3::date - $2::date END;
END$$;
CREATE OR REPLACE FUNCTION datediff(text, text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT datediff($1, $2::timestamp, $3::timestamp)';

-- DATEPART(dw, x) counts Sunday as 1 (SET DATEFIRST 7, the us_english default).
CREATE OR REPLACE FUNCTION datepart(text, timestamp) RETURNS integer LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE p text := tsql_part($1);
BEGIN
  RETURN CASE p
    WHEN 'weekday' THEN extract(dow from $2) + 1
    WHEN 'dayofyear' THEN extract(doy from $2)
    WHEN 'week' THEN (extract(doy from $2) + extract(dow from date_trunc('year', $2)) - 1)::integer / 7 + 1
    WHEN 'millisecond' THEN floor(extract(milliseconds from $2))::integer % 1000
    WHEN 'second' THEN floor(extract(second from $2))
    ELSE extract(p from $2) END;
END$$;
CREATE OR REPLACE FUNCTION datepart(text, text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT datepart($1, $2::timestamp)';
CREATE OR REPLACE FUNCTION datename(text, timestamp) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE tsql_part($1) WHEN 'weekday' THEN trim(to_char($2, 'Day')) WHEN 'month' THEN trim(to_char($2, 'Month'))
         ELSE datepart($1, $2)::text END$$;
CREATE OR REPLACE FUNCTION year(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(year from $1)::integer';
CREATE OR REPLACE FUNCTION month(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(month from $1)::integer';
CREATE OR REPLACE FUNCTION day(timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT extract(day from $1)::integer';

-- CONVERT/CAST helpers (the rewriter turns CONVERT(type, x[, style]) into cast(tsql_xxx(x[, style]) as type)).
-- Date to text by style: 120/20 yyyy-mm-dd hh:mi:ss, 121/21/25/126 ... .mmm, 23 yyyy-mm-dd, 112 yyyymmdd,
-- 111 yyyy/mm/dd, 102 yyyy.mm.dd, 108/8/24 hh:mi:ss, 101 mm/dd/yyyy, 103 dd/mm/yyyy, 0/100 mon dd yyyy hh:miAM.
CREATE OR REPLACE FUNCTION tsql_str(timestamp, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE $2
    WHEN 120 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS') WHEN 20 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS')
    WHEN 121 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 21 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS')
    WHEN 25 THEN to_char($1, 'YYYY-MM-DD HH24:MI:SS.MS') WHEN 126 THEN to_char($1, 'YYYY-MM-DD"T"HH24:MI:SS.MS')
    WHEN 23 THEN to_char($1, 'YYYY-MM-DD') WHEN 112 THEN to_char($1, 'YYYYMMDD') WHEN 12 THEN to_char($1, 'YYMMDD')
    WHEN 111 THEN to_char($1, 'YYYY/MM/DD') WHEN 11 THEN to_char($1, 'YY/MM/DD')
    WHEN 102 THEN to_char($1, 'YYYY.MM.DD') WHEN 2 THEN to_char($1, 'YY.MM.DD')
    WHEN 101 THEN to_char($1, 'MM/DD/YYYY') WHEN 1 THEN to_char($1, 'MM/DD/YY')
    WHEN 103 THEN to_char($1, 'DD/MM/YYYY') WHEN 3 THEN to_char($1, 'DD/MM/YY')
    WHEN 104 THEN to_char($1, 'DD.MM.YYYY') WHEN 105 THEN to_char($1, 'DD-MM-YYYY')
    WHEN 108 THEN to_char($1, 'HH24:MI:SS') WHEN 8 THEN to_char($1, 'HH24:MI:SS') WHEN 24 THEN to_char($1, 'HH24:MI:SS')
    WHEN 114 THEN to_char($1, 'HH24:MI:SS:MS')
    ELSE to_char($1, 'Mon ') || lpad(to_char($1, 'FMDD'), 2, ' ') || to_char($1, ' YYYY ') || lpad(to_char($1, 'FMHH12:MI'), 5, ' ') || to_char($1, 'AM')
    END$$;
CREATE OR REPLACE FUNCTION tsql_str(date, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS
  $$SELECT CASE WHEN $2 IN (0, 100) THEN to_char($1, 'YYYY-MM-DD') ELSE tsql_str($1::timestamp, $2) END$$;
CREATE OR REPLACE FUNCTION tsql_str(numeric, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION tsql_str(integer, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION tsql_str(bigint, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION tsql_str(double precision, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION tsql_str(boolean, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS $$SELECT CASE WHEN $1 THEN '1' ELSE '0' END$$;
CREATE OR REPLACE FUNCTION tsql_str(text, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION tsql_str(uuid, integer DEFAULT 0) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT upper($1::text)';

-- To int: SQL Server truncates the fraction (PostgreSQL's cast would round).
CREATE OR REPLACE FUNCTION tsql_trunc(numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT trunc($1)';
CREATE OR REPLACE FUNCTION tsql_trunc(double precision) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT trunc($1::numeric)';
CREATE OR REPLACE FUNCTION tsql_trunc(text) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT trunc(trim($1)::numeric)';
CREATE OR REPLACE FUNCTION tsql_trunc(boolean) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $1 THEN 1 ELSE 0 END';
CREATE OR REPLACE FUNCTION tsql_trunc(timestamp) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$SELECT round(extract(epoch from $1 - timestamp '1900-01-01') / 86400)$$;
CREATE OR REPLACE FUNCTION tsql_bit(numeric) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $1 IS NULL THEN NULL WHEN $1 <> 0 THEN 1 ELSE 0 END';
CREATE OR REPLACE FUNCTION tsql_bit(text) RETURNS integer LANGUAGE sql IMMUTABLE AS
  $$SELECT CASE WHEN $1 IS NULL THEN NULL WHEN lower(trim($1)) = 'true' THEN 1 WHEN lower(trim($1)) = 'false' THEN 0 ELSE tsql_bit(trim($1)::numeric) END$$;
CREATE OR REPLACE FUNCTION tsql_bit(boolean) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $1 THEN 1 ELSE 0 END';
-- To datetime: text (any style PostgreSQL reads, yyyymmdd included), numbers as days since 1900-01-01.
CREATE OR REPLACE FUNCTION tsql_datetime(text, integer DEFAULT 0) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
  SELECT CASE WHEN $1 IS NULL OR trim($1) = '' THEN CASE WHEN $1 IS NULL THEN NULL ELSE timestamp '1900-01-01' END
              WHEN $2 IN (103, 3) THEN to_timestamp($1, 'DD/MM/YYYY HH24:MI:SS')::timestamp
              WHEN $2 IN (101, 1) THEN to_timestamp($1, 'MM/DD/YYYY HH24:MI:SS')::timestamp
              ELSE trim($1)::timestamp END$$;
CREATE OR REPLACE FUNCTION tsql_datetime(timestamp, integer DEFAULT 0) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION tsql_datetime(date, integer DEFAULT 0) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1::timestamp';
CREATE OR REPLACE FUNCTION tsql_datetime(numeric, integer DEFAULT 0) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$SELECT timestamp '1900-01-01' + $1 * interval '1 day'$$;

-- Catalogue probes: OBJECT_ID('name'), sysobjects (xtype/type 'U' tables, 'V' views, 'FN' functions), syscolumns.
CREATE OR REPLACE FUNCTION object_id(text, text DEFAULT NULL) RETURNS integer LANGUAGE sql STABLE AS $$
  WITH n AS (SELECT lower(regexp_replace(regexp_replace($1, '[\[\]"]', '', 'g'), '^.*\.', '')) AS nm)
  SELECT coalesce(
    (SELECT c.oid::integer FROM pg_class c JOIN pg_namespace s ON s.oid = c.relnamespace, n
      WHERE s.nspname = 'public' AND c.relname = n.nm AND c.relkind IN ('r', 'v', 'p')),
    (SELECT min(p.oid)::integer FROM pg_proc p JOIN pg_namespace s ON s.oid = p.pronamespace, n
      WHERE s.nspname = 'public' AND p.proname = n.nm))$$;

CREATE OR REPLACE VIEW sysobjects AS
  SELECT c.relname::varchar(128) AS name, c.oid::integer AS id,
         (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::varchar(2) AS xtype,
         (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::varchar(2) AS type,
         1 AS uid, 0 AS parent_obj, now()::timestamp AS crdate
    FROM pg_class c JOIN pg_namespace s ON s.oid = c.relnamespace
   WHERE s.nspname = 'public' AND c.relkind IN ('r', 'v', 'p')
  UNION ALL
  SELECT min(p.proname)::varchar(128), min(p.oid)::integer, 'FN', 'FN', 1, 0, now()::timestamp
    FROM pg_proc p JOIN pg_namespace s ON s.oid = p.pronamespace
   WHERE s.nspname = 'public' GROUP BY p.proname;

CREATE OR REPLACE VIEW syscolumns AS
  SELECT a.attname::varchar(128) AS name, c.oid::integer AS id, a.attnum::integer AS colid,
         format_type(a.atttypid, a.atttypmod)::varchar(128) AS typename,
         (CASE WHEN a.attnotnull THEN 0 ELSE 1 END) AS isnullable
    FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace s ON s.oid = c.relnamespace
   WHERE s.nspname = 'public' AND a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'v', 'p');

-- text = number: SQL Server converts the text to the number's type and compares numbers.
CREATE OR REPLACE FUNCTION tsql_text_eq_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT trim($1)::numeric = $2';
CREATE OR REPLACE FUNCTION tsql_int_eq_text(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 = trim($2)::numeric';
CREATE OR REPLACE FUNCTION tsql_text_ne_int(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT trim($1)::numeric <> $2';
CREATE OR REPLACE FUNCTION tsql_int_ne_text(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 <> trim($2)::numeric';
DROP OPERATOR IF EXISTS = (text, integer);
DROP OPERATOR IF EXISTS = (integer, text);
DROP OPERATOR IF EXISTS <> (text, integer);
DROP OPERATOR IF EXISTS <> (integer, text);
CREATE OPERATOR = (LEFTARG = text, RIGHTARG = integer, FUNCTION = tsql_text_eq_int, COMMUTATOR = =, NEGATOR = <>);
CREATE OPERATOR <> (LEFTARG = text, RIGHTARG = integer, FUNCTION = tsql_text_ne_int, COMMUTATOR = <>, NEGATOR = =);
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = text, FUNCTION = tsql_int_eq_text, COMMUTATOR = =, NEGATOR = <>);
CREATE OPERATOR <> (LEFTARG = integer, RIGHTARG = text, FUNCTION = tsql_int_ne_text, COMMUTATOR = <>, NEGATOR = =);
