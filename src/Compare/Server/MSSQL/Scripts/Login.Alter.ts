##remark Alter login <%~name%>
##if not equal dbname
ALTER LOGIN [<%~name%>] WITH DEFAULT_DATABASE = [<%~new.dbname%>]
##endif
##if not equal language
ALTER LOGIN [<%~name%>] WITH DEFAULT_LANGUAGE = [<%~new.language%>]
##endif
##include Login.Options.ts
