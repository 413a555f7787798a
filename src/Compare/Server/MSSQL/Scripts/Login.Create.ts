##remark Create login <%~name%>
##if new#is_login# true
##if new#password# null
CREATE LOGIN [<%~name%>] WITH PASSWORD = N'', SID = <%new#sid#%>, DEFAULT_DATABASE = [<%~new.dbname%>], DEFAULT_LANGUAGE = [<%~new.language%>], CHECK_POLICY = OFF, CHECK_EXPIRATION = OFF
##else
CREATE LOGIN [<%~name%>] WITH PASSWORD = <%^new#password#%> HASHED, SID = <%new#sid#%>, DEFAULT_DATABASE = [<%~new.dbname%>], DEFAULT_LANGUAGE = [<%~new.language%>], CHECK_POLICY = OFF, CHECK_EXPIRATION = OFF
##endif
##else
CREATE LOGIN [<%~name%>] FROM WINDOWS WITH DEFAULT_DATABASE = [<%~new.dbname%>], DEFAULT_LANGUAGE = [<%~new.language%>]
##endif
##include Login.Options.ts
