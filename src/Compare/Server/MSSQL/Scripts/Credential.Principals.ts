##foreach new.principals
##if not exists old
ALTER LOGIN [<%~name%>] WITH CREDENTIAL = [<%~parent.parent.name%>]
##endif
##endfor
##foreach old.principals
##if not exists new
PRINT N'Warning: login ' + <%name%> + N' stays mapped to credential ' + <%parent.parent.name%> + N'.'
##endif
##endfor
