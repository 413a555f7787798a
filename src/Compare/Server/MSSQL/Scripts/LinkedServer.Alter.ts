##if not equal server_type or not equal srvproduct or not equal providername or not equal datasource or not equal location or not equal providerstring or not equal catalog
##include LinkedServer.Drop.ts
##include LinkedServer.Create.ts
##else
##remark Alter linked server <%~name%>
##include LinkedServer.Options.ts
##endif
